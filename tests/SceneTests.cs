using System;
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;
using Xunit;

// The engine stand-in is static state: one test at a time, each from an empty scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTests
{
    protected static List<string> Calls => AndroidJavaObject.Calls;
    protected static string Called => string.Join("|", Calls);

    protected SceneTests()
    {
        Engine.Clear();
        LocalizationManager.CurrentLanguage = "English";
        ShopMenu.IsClickGems = ShopMenu.IsClickFreeChestItem = GameMenu.IsRevive = false;
        BoosterPopup.IsBuyBoosterVideoAd = GarageMenu.IsToTry = false;
    }

    /// <summary>
    /// The example's scene with SDKManager set as the inspector would, after its first frame.
    /// </summary>
    protected static SDKManager Play(string channel, PackageType pt = PackageType.AD, Action<SDKManager> inspector = null,
        RuntimePlatform platform = RuntimePlatform.Android)
    {
        Application.platform = platform;
        AndroidJavaObject.Channel = channel;
        Program.BuildScene(sdk =>
        {
            sdk.PT = pt;
            inspector?.Invoke(sdk);
        });
        Engine.RunFrame(1);
        return SDKManager.Instance;
    }
}
