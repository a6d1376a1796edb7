using UnityEngine.UI;

/// <summary>
/// Popup offering a booster for a rewarded video.
/// </summary>
public class BoosterPopup : MenuBase<BoosterPopup>
{
    public static bool IsBuyBoosterVideoAd;

    public Button boosterVideoAdButton;

    private void Awake()
    {
        boosterVideoAdButton.onClick.AddListener(() =>
        {
            IsBuyBoosterVideoAd = true;
            SDKManager.Instance.ShowAd(ShowAdType.Reward);
        });
    }

    public void BuyBoosterVideoAd()
    {
        PlayerDataManager.Boosters++;
        MenuController.HideMenu<BoosterPopup>();
    }
}
