using UnityEngine.UI;

/// <summary>
/// Shop: free gems and a free chest, each for a rewarded video.
/// </summary>
public class ShopMenu : MenuBase<ShopMenu>
{
    /// <summary>
    /// Set while a rewarded video for free gems is pending; SDKManager clears it and pays out.
    /// </summary>
    public static bool IsClickGems;
    public static bool IsClickFreeChestItem;

    public Button freeGemsButton;
    public Button freeChestItemButton;

    private void Awake()
    {
        freeGemsButton.onClick.AddListener(() =>
        {
            IsClickGems = true;
            SDKManager.Instance.ShowAd(ShowAdType.Reward);
        });
        freeChestItemButton.onClick.AddListener(() =>
        {
            IsClickFreeChestItem = true;
            SDKManager.Instance.ShowAd(ShowAdType.Reward);
        });
    }

    /// <summary>
    /// SDKManager has added the gems; this tells the player.
    /// </summary>
    public void GetFreeGems()
    {
        SDKManager.Instance.MakeToast("获得50宝石");
    }

    public void GetFreeChestItem()
    {
        PlayerDataManager.Chests++;
    }
}
