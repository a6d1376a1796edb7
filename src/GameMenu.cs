using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// In-game menu: its revive panel offers a free revive for a rewarded video.
/// </summary>
public class GameMenu : MenuBase<GameMenu>
{
    public static bool IsRevive;

    public Button reviveButton;
    public GameObject revivePanel;

    private void Awake()
    {
        reviveButton.onClick.AddListener(() =>
        {
            IsRevive = true;
            SDKManager.Instance.ShowAd(ShowAdType.Reward);
        });
    }

    /// <summary>
    /// Closes the revive panel, so the round goes on.
    /// </summary>
    public void Revive()
    {
        revivePanel.SetActive(false);
    }
}
