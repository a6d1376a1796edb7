// Stand-in for I2 Localization: the current language, and SetLanguage, which switches to its
// language when the Button on its GameObject is pressed.
using UnityEngine;
using UnityEngine.UI;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        public static string CurrentLanguage { get; set; } = "English";
    }

    public class SetLanguage : MonoBehaviour
    {
        public string _Language;

        private void Awake()
        {
            GetComponent<Button>().onClick.AddListener(() => LocalizationManager.CurrentLanguage = _Language);
        }
    }
}
