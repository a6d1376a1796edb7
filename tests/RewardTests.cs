using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RewardTests : SceneTests
{
    [Fact]
    public void ACompletedVideoPaysEachPendingRequestOnce()
    {
        Play("360");
        Program.Run("open RevivePanel");
        foreach (var button in new[] { "FreeGems", "FreeChestItem", "Revive", "BoosterVideoAd", "TryTank" })
            Program.Run("click " + button);
        Assert.Equal(5, Calls.FindAll(c => c == "UShowReward(0)").Count);
        Calls.Clear();

        Program.Run("send onAdClick 1");
        Assert.Equal("UTdEvent(激励-购买宝石, E:购买宝石)|UTdEvent(激励-购买宝箱, F:购买宝箱)|UTdEvent(激励-免费复活, N:免费复活)" +
            "|UTdEvent(激励-免费升级道具, O:免费升级道具)|UTdEvent(激励-免费试玩坦克, Q:免费试玩坦克)", Called);
        Assert.Equal(50, PlayerDataManager.Gems);
        Assert.Equal("50", Program.Named("GemsText").GetComponent<TMPro.TextMeshProUGUI>().text);
        Assert.Equal(new[] { "获得50宝石" }, AndroidJavaObject.Toasts);
        Assert.Equal(1, PlayerDataManager.Chests);
        Assert.False(Program.Named("RevivePanel").activeSelf);
        Assert.Equal(1, PlayerDataManager.Boosters);
        Assert.False(Program.Named("BoosterPopup").activeSelf);
        Assert.Equal(3, PlayerDataManager.TankToTry);

        Calls.Clear();
        Program.Run("send onAdClick 1");
        Assert.Empty(Calls);
        Assert.Equal(50, PlayerDataManager.Gems);
    }

    [Theory]
    [InlineData("2")]
    [InlineData("3")]
    public void AFullScreenVideoPlayedToTheEndIsRecorded(string code)
    {
        Play("360");
        GameObject.Find("SDKManager").SendMessage("onAdClick", code);
        Assert.Equal("UTdEvent(全屏正常结束次数, B:全屏视频完整播放)", Called);
    }

    [Fact]
    public void OtherResultsDoNothing()
    {
        Play("360");
        Program.Run("click FreeGems");
        Calls.Clear();
        foreach (var value in new object[] { null, "4", 1 })
            GameObject.Find("SDKManager").SendMessage("onAdClick", value);
        Assert.Empty(Calls);
        Assert.True(ShopMenu.IsClickGems);
        Assert.Equal(0, PlayerDataManager.Gems);
    }
}

public class LanguageMenuPopupTests : SceneTests
{
    [Fact]
    public void ALanguageButtonSwitchesTheLanguageAndClosesThePopup()
    {
        Play("360");
        Program.Run("open LanguageMenuPopup");
        Assert.Equal("English=False Chinese=True Japanese=True", Interactable());

        Program.Run("click Chinese");
        Assert.Equal("Chinese", LocalizationManager.CurrentLanguage);
        Assert.False(Program.Named("LanguageMenuPopup").activeSelf);

        Program.Run("open LanguageMenuPopup");
        Assert.Equal("English=True Chinese=False Japanese=True", Interactable());
    }

    static string Interactable() => string.Join(" ", System.Array.ConvertAll(
        Program.Named("LanguageMenuPopup").GetComponent<LanguageMenuPopup>().languageSetButtons,
        b => $"{b._Language}={b.GetComponent<Button>().interactable}"));
}
