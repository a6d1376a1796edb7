using UnityEngine.UI;

/// <summary>
/// Garage: the shown tank can be tried in the next round for a rewarded video.
/// </summary>
public class GarageMenu : MenuBase<GarageMenu>
{
    public static bool IsToTry;

    public Button tryTankButton;
    public int shownTank;

    private void Awake()
    {
        tryTankButton.onClick.AddListener(() =>
        {
            IsToTry = true;
            SDKManager.Instance.ShowAd(ShowAdType.Reward);
        });
    }

    public void ToTry()
    {
        PlayerDataManager.TankToTry = shownTank;
    }
}
