using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Popup that lists one SetLanguage button per language; any press closes it, and reopening
/// disables the button for the language already in use.
/// </summary>
public class LanguageMenuPopup : MenuBase<LanguageMenuPopup>
{
    private void Awake()
    {
        for (int i = 0; i < instance.languageSetButtons.Length; i++)
        {
            // The listener only hides the popup; switching the language is left to the SetLanguage
            // component on the button.
            languageSetButtons[i].GetComponent<Button>().onClick.AddListener(() =>
            {
                MenuController.HideMenu<LanguageMenuPopup>();
            }
            );
        }
    }

    /// <summary>
    /// Runs on every opening, so interactivity follows language changes made since the last one.
    /// </summary>
    private void OnEnable()
    {

        //For each button
        for (int i = 0; i < instance.languageSetButtons.Length; i++)
        {
            //Set interactivity to false if current language is same as the one button is associated
            languageSetButtons[i].GetComponent<Button>().interactable = !instance.languageSetButtons[i]._Language.Equals(LocalizationManager.CurrentLanguage);
        }
    }

    public Button languageSelectionBackButton;
    public SetLanguage[] languageSetButtons;
}
