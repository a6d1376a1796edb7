using TMPro;
using UnityEngine;

/// <summary>
/// Opens and hides the menus and keeps the top menu's gems text up to date.
/// </summary>
public class MenuController : MonoBehaviour
{
    public TextMeshProUGUI gemsText;

    public static void HideMenu<T>() where T : MenuBase<T>
    {
        MenuBase<T>.instance.gameObject.SetActive(false);
    }

    public static void UpdateTopMenu()
    {
        FindObjectOfType<MenuController>().gemsText.text = PlayerDataManager.Gems.ToString();
    }
}
