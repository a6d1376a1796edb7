using UnityEngine;
using Xunit;

public class SDKManagerTests : SceneTests
{
    [Fact]
    public void StartUpKeepsTheFirstInstanceAndReadsTheChannel()
    {
        var sdk = Play("芒果");
        Assert.Equal(60, Application.targetFrameRate);
        Assert.True(sdk.IsShowAd);
        Assert.Equal("芒果", sdk.Channel);

        var copy = new GameObject("Copy");
        copy.AddComponent<SDKManager>();
        Assert.Equal("SDKManager", copy.name);
        Assert.Null(copy.GetComponent<SDKManager>());
        Assert.Same(sdk, SDKManager.Instance);
    }

    [Theory]
    [InlineData(PackageType.Non_AD, RuntimePlatform.Android)]
    [InlineData(PackageType.AD, RuntimePlatform.LinuxEditor)]
    public void AdsAreOffOutsideAdPackagesOnAndroid(PackageType pt, RuntimePlatform platform)
    {
        var sdk = Play("小米", pt, s => s.IsShowAd = true, platform);
        Assert.False(sdk.IsShowAd);
        Assert.Equal("", sdk.Channel);
        Assert.Empty(Calls);
    }

    [Theory]
    [InlineData("小米", "UInitBanner(activity, 1, 8827, 1, -1)|UInitFullScreenVideo(activity, 2, 8828, 3, -1)|UInitFullScreenVideo(activity, 21, 8829, 2, -1)|UInitReward(activity, 3, , 1, -1)")]
    [InlineData("芒果", "UInitFullScreenVideo(activity, 1, , 3, -1)|UInitFullScreenVideo(activity, 2, 5375, 2, -1)|UInitInterstitialAd(activity, 3, 5376, 1, -1)|UInitReward(activity, 4, , 1, -1)|UInitBanner(activity, 5, 5374, 1, -1)")]
    [InlineData("美图", "ULogin(activity)")]
    [InlineData("360", "")]
    public void StartSetsUpTheChannelsAds(string channel, string calls)
    {
        Play(channel);
        Assert.Equal(calls, Called);
    }

    [Theory]
    [InlineData(PackageType.Non_AD, "", false, true, "quit")]
    [InlineData(PackageType.Non_AD, "", true, true, "")]
    [InlineData(PackageType.AD, "vivo", true, true, "UQuitGame(activity)")]
    [InlineData(PackageType.AD, "小米", false, true, "quit")]
    [InlineData(PackageType.AD, "小米", true, true, "")]
    [InlineData(PackageType.AD, "芒果", false, true, "")]
    [InlineData(PackageType.AD, "小米", false, false, "")]
    public void BackKey(PackageType pt, string channel, bool quitPanel, bool updateToQuit, string result)
    {
        Play(channel, pt, s => (s.IsHaveQuitPanel, s.UpdateToQuit) = (quitPanel, updateToQuit));
        Calls.Clear();
        Program.Run("key Escape");
        Assert.Equal(result, Application.HasQuit ? "quit" : Called);
    }

    [Theory]
    [InlineData("Banner 3", "UShowBanner()|UTdEvent(Banner总展示, A:Banner展示次数)")]
    [InlineData("ChaPing 2", "UShowInterstitialAd(2)")]
    [InlineData("VideoAD 1", "UShowFullScreenVideo(1)|UTdEvent(全屏视频总展示, C:全屏展示次数)")]
    [InlineData("Reward 0", "UShowReward(0)|UTdEvent(激励视频总展示, D:激励视频展示次数)")]
    public void ShowAdReachesTheActivity(string args, string calls)
    {
        Play("360");
        Program.Run("call ShowAd " + args);
        Assert.Equal(calls, Called);
    }

    [Fact]
    public void AdsOffOrNoActivityReachNothing()
    {
        var sdk = Play("360", PackageType.Non_AD);
        sdk.ShowAd(ShowAdType.Reward);
        sdk.CloseBanner();
        Assert.Empty(Calls);
        sdk.IsShowAd = true;
        AndroidJavaObject.Activity = null;
        sdk.ShowAd(ShowAdType.Banner);
        Assert.Empty(Calls);
    }

    [Fact]
    public void RepeatShowBanShowsTheBannerUntilCloseBanner()
    {
        var sdk = Play("360");
        sdk.RepeatShowBan(2, 3);
        Engine.RunFrame(1);
        Assert.Empty(Calls);
        for (int i = 0; i < 4; i++)
            Engine.RunFrame(1);
        Assert.Equal(2, Calls.FindAll(c => c == "UShowBanner()").Count);
        sdk.CloseBanner();
        Assert.Equal("UCloseBanner()", Calls[^1]);
        Calls.Clear();
        Engine.RunFrame(10);
        Assert.Empty(Calls);
    }

    [Fact]
    public void ToastLeisureAndEvents()
    {
        var sdk = Play("360");
        sdk.MakeToast("你好");
        sdk.SuperRelaxation();
        sdk.EventRecorder("id", "desc");
        Assert.Equal(new[] { "你好" }, AndroidJavaObject.Toasts);
        Assert.Equal("ULeisure()|UTdEvent(id, desc)", Called);
    }
}
