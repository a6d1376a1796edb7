/*
 * Connects the game to an Android activity plugin for ads, channel logins, quit dialogs, toasts
 * and event tracking, calling methods on the current UnityPlayer activity through JNI. Awake keeps
 * one persistent instance, decides whether ads are enabled and asks the plugin for the channel
 * name. Start then registers that channel's ad slots. Game code shows ads through ShowAd, which
 * goes through ShowAD and logs a tracking event for most ad kinds, while Update sends the Escape
 * key to a channel-specific exit. Reward results come back through onAdClick, which grants any
 * reward that static flags on the shop, game, booster and garage menus mark as pending.
 */
using Newtonsoft.Json;
using System;
using UnityEngine;
using TMPro;
using Newtonsoft.Json.Serialization;
using UnityEngine.Purchasing;
using UnityEngine.Rendering;

public class SDKManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first SDKManager to run Awake; onAdClick also reports through it rather than
    /// through this.
    /// </summary>
    public static SDKManager Instance;

    /// <summary>
    /// APK类型(区分渠道包和非渠道包)
    /// </summary>
    [Header("APK类型")]
    public PackageType PT;

    /// <summary>
    /// 渠道名称
    /// </summary>
    [Header("渠道名称")]
    internal string Channel = "";

    /// <summary>
    /// 是否展示广告(非AD包:false/Auto)
    /// </summary>
    [Header("是否展示广告(非AD包:false/Auto)")]
    public bool IsShowAd = true;

    /// <summary>
    /// 是否展示吐司提示
    /// </summary>
    [Header("是否展示吐司提示")]
    public bool IsShowToast = true;

    /// <summary>
    /// 是否检测程序退出
    /// </summary>
    [Header("是否检测程序退出")]
    public bool UpdateToQuit=true;

    /// <summary>
    /// 是否有退出面板
    /// </summary>
    [Header("是否有退出面板")]
    public bool IsHaveQuitPanel = true;

    private void Awake()
    {
        Application.targetFrameRate = 60;
        name = "SDKManager";
        // A second manager destroys only this component, not its GameObject, and the rest of Awake
        // still runs on it.
        if (Instance)
        {
            DestroyImmediate(this);
        }
        else
        {
            Instance = this;
            // DontDestroyOnLoad applies to the whole root GameObject, so the manager survives
            // scene loads.
            DontDestroyOnLoad(this);
        }
        // Ads stay on only for an AD package running on Android; in the editor or on other
        // platforms IsShowAd is forced false, so the JNI calls guarded by it are skipped.
        if (!(PT == PackageType.AD && Application.platform == RuntimePlatform.Android))
            IsShowAd = false;
        // Must run after IsShowAd is settled: GetChannel returns "" when ads are off, and Start and
        // ExitGame then match no channel.
        Channel = GetChannel();
    }

    // Start is called before the first frame update
    void Start()
    {
        // With ads off Channel is empty, so the switch below would match nothing anyway; the early
        // return just makes that explicit.
        if (!IsShowAd)
            return;
        // Each channel registers its own ad slots by id string, and those ids are what ShowAD's
        // Index refers to later. Channels without a case, or with an empty case, register no ads.
        switch (Channel)
        {
            case "小米":
                BannerInit("1", "8827", 1, -1);                  //banner广告
                VideoAdInit("2", "8828", 3, -1);                 //全屏视频广告
                VideoAdInit("21", "8829", 2, -1);                 //全屏视频广告--闪图
                RewardInit("3", "", 1, -1);                                //激励视频广告
                break;
            case "芒果":
                VideoAdInit("1", "", 3, -1);
                VideoAdInit("2", "5375", 2, -1);
                ChaPingInit("3", "5376", 1, -1);
                RewardInit("4", "", 1, -1);
                BannerInit("5", "5374", 1, -1);
                break;
            case "美图":
                // For this channel Start only performs the plugin login and registers no ad slots
                // here.
                MeiTuLogin();
                break;
            case "爱奇艺":
                break;
            case "360":
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (UpdateToQuit)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // Non-AD packages quit directly, but only when no quit panel exists. Every other
                // package type defers to the channel rules in ExitGame.
                if (PT == PackageType.Non_AD)
                { 
                    if(!IsHaveQuitPanel)
                        Application.Quit();
                }
                else
                    ExitGame();
            }
        }
    }

    /// <summary>
    /// 展示广告
    /// </summary>
    public void ShowAd(ShowAdType ADType, int Index = 0, string Log = "Unity日志展示")
    {
        // Because ShowToast is called with its default IsShow of false, none of these toasts are
        // shown; only the Debug.Log lines appear. The Banner case ignores Index.
        switch (ADType)
        {
            case ShowAdType.Banner:
                ShowAD(ShowAdType.Banner);
                Debug.Log(Log + "展示Banner");
                ShowToast(Log + "展示Banner"); break;
            case ShowAdType.ChaPing:
                ShowAD(ShowAdType.ChaPing, Index);
                Debug.Log(Log + "展示插屏");
                ShowToast(Log + "展示插屏"); break;
            case ShowAdType.VideoAD:
                ShowAD(ShowAdType.VideoAD, Index);
                Debug.Log(Log + "展示全屏视屏");
                ShowToast(Log + "展示全屏视屏"); break;
            case ShowAdType.Reward:
                ShowAD(ShowAdType.Reward, Index);
                Debug.Log(Log + "展示激励视屏");
                ShowToast(Log + "获取奖励"); break;
        }
    }

    /// <summary>
    /// 定时循环展示包含之前已经展示过的那则广告在内的缓存中的可用的广告
    /// </summary>
    public void RepeatShowBan(float time, int rate)
    {
        // The method is invoked by its name string, so renaming ShowBanner breaks the repeat
        // without a compile error. After a first delay of time seconds, the banner is shown again
        // every rate seconds until CloseBanner cancels it.
        InvokeRepeating("ShowBanner", time, rate);
    }

    /// <summary>
    /// 关闭Banner
    /// </summary>
    public void CloseBanner(string Log = "Unity日志展示")
    {
        if (!IsShowAd) return;
        Debug.Log(Log + "关闭Banner");
        ShowToast(Log + "关闭Banner");
        // Stops any repeating RepeatShowBan schedule before the plugin hides the banner, so the
        // banner is not shown again right away.
        CancelInvoke("ShowBanner");
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo?.Call("UCloseBanner");
        }
    }

    /// <summary>
    /// 显示吐司
    /// </summary>
    /// <param name="str">吐司提示的内容</param>
    public void MakeToast(string str)
    {
        // Unlike ShowToast, this ignores IsShowAd and IsShowToast and calls the Android Toast API
        // directly instead of the plugin.
        AndroidJavaObject currentActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaClass Toast = new AndroidJavaClass("android.widget.Toast");

        // Android toasts must be created on the UI thread, so makeText and show run inside
        // runOnUiThread rather than on Unity's thread.
        currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            AndroidJavaObject toast = Toast.CallStatic<AndroidJavaObject>("makeText", currentActivity, str, Toast.GetStatic<int>("LENGTH_LONG"));

            toast.Call("show");
        }));
    }

    /// <summary>
    /// 小米专用休闲游戏推荐
    /// </summary>
    public void SuperRelaxation()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo?.Call("ULeisure");
        }
    }

    /// <summary>
    /// 埋点
    /// </summary>
    /// <param name="eventID">事件ID</param>
    /// <param name="eventDesc">事件描述</param>
    public void EventRecorder(string eventID, string eventDesc)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo?.Call("UTdEvent", eventID, eventDesc);
        }
    }

    /// <summary>
    /// 吐司提示
    /// </summary>
    private void ShowToast(string msg, bool IsShow = false)
    {
        // Both the per-call IsShow flag and the global IsShowToast must be true for a toast to
        // reach the plugin.
        if (!IsShow||!IsShowToast)
            return;
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo?.Call("showToast", msg);
        }
    }

    /// <summary>
    /// 获取渠道
    /// </summary>
    /// <returns></returns>
    private string GetChannel()
    {
        // Awake depends on this empty result when ads are off, and the JNI call below is skipped
        // on non-Android platforms.
        if (!IsShowAd)
            return "";
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            //调用安卓插件的方法获取渠道名称
            return jo.Call<string>("UChannel");
        }
    }

    /// <summary>
    /// 具体渠道退出提示
    /// </summary>
    private void ExitGame()
    {
        // Channels in the first group get a plugin quit dialog; channels in the second group quit
        // at once only when no quit panel exists. Any other channel, including the empty one, does
        // nothing on Escape.
        switch (Channel)
        {
            case "oppo":            //退出弹框
            case "vivo":            //有退出渠道SDK退出(退出弹框包含横竖屏)
            case "美图":           //退出弹框
            case "爱奇艺":         //退出弹框
                QuitGame();
                break;
            case "瞬玩":
            case "易用汇":         //退出弹框
            case "233"://退出弹框
            case "2345"://退出弹框
            case "锤子":   //退出弹框
            case "7723"://退出弹框
            case "海信":
            case "360"://退出弹框
            case "youyou"://退出弹框
            case "7723分": //退出弹框
            case "欢鱼中兴"://退出弹框
            case "酷安"://退出弹框
            case "小米":
                if (!IsHaveQuitPanel)
                    Application.Quit(); break;
        }
    }

    /// <summary>
    /// 渠道退出弹框
    /// </summary>
    private void QuitGame()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            // The activity is passed to its own UQuitGame method as the argument.
            jo?.Call("UQuitGame", jo);
        }
    }

    /// <summary>
    /// Target of the InvokeRepeating name string in RepeatShowBan and of CancelInvoke in
    /// CloseBanner.
    /// </summary>
    void ShowBanner()
    {
        ShowAD(ShowAdType.Banner);
    }

    #region 游戏推广SDK

    /// <summary>
    /// OPPO登录
    /// </summary>
    void OppoLogin()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo?.Call("ULogin");
        }
    }

    /// <summary>
    /// OPPO实名校验
    /// </summary>
    void Oppo_VerifiedInfo()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo?.Call("UVerifiedInfo");
        }
    }

    /// <summary>
    /// 美图SDK登录
    /// </summary>
    void MeiTuLogin()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo?.Call("ULogin", jo);
        }
    }

    /// <summary>
    /// 美图实名校验
    /// </summary>
    void MeiTu_VerifiedInfo()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo?.Call("UVerifiedInfo", jo);
        }
    }

    #endregion

    #region 广告对接

    /// <summary>
    /// 插屏广告初始化
    /// </summary>
    void ChaPingInit(string adId, string openId, int param, int limit)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            // The activity is passed in as the first argument, followed by the slot id, a second
            // id (which may be empty), param and limit. The same argument order is used by the
            // three init methods below.
            jo.Call("UInitInterstitialAd", jo, adId, openId, param, limit);
        }
    }

    /// <summary>
    /// 视频广告初始化
    /// </summary>
    void VideoAdInit(string adId, string openId, int param, int limit)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("UInitFullScreenVideo", jo, adId, openId, param, limit);
        }
    }

    /// <summary>
    /// 激励广告初始化
    /// </summary>
    void RewardInit(string adId, string openId, int param, int limit)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("UInitReward", jo, adId, openId, param, limit);
        }
    }

    /// <summary>
    /// Banner广告初始化
    /// </summary>
    void BannerInit(string adId, string openId, int gravity, int limit)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("UInitBanner", jo, adId, openId, gravity, limit);
        }
    }

    /// <summary>
    /// 广告展示
    /// </summary>
    void ShowAD(ShowAdType ADType, int Index = 0)
    {
        // Every public show path goes through this check, so with ads off no JNI call or tracking
        // event happens.
        if (!IsShowAd)
            return;
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            if (jo == null)
                return;
            switch (ADType)
            {
                // Banner, full-screen video and reward shows each record a tracking event.
                // Interstitial shows do not.
                case ShowAdType.Banner:
                    jo.Call("UShowBanner");
                    EventRecorder("Banner总展示", "A:Banner展示次数");break;
                case ShowAdType.ChaPing: jo.Call("UShowInterstitialAd", Index); break;
                case ShowAdType.VideoAD: jo.Call("UShowFullScreenVideo", Index);
                    EventRecorder("全屏视频总展示", "C:全屏展示次数"); break;
                case ShowAdType.Reward: jo.Call("UShowReward", Index);
                    EventRecorder("激励视频总展示", "D:激励视频展示次数"); break;
            }
        }
    }
    #endregion

    #region 广告回调

    /// <summary>
    /// 广告的回调
    /// </summary>
    /// <param name="obj"></param>
    private void onAdClick(object obj)
    {
        // obj is cast with as, so a value that is not a string becomes null and matches neither
        // branch.
        if (obj == null)
            return;
        string str= obj as string;
        // For result "1", each pending-reward flag is checked on its own, so if several are set,
        // all of those rewards are granted. Each flag is cleared before its grant runs, so a
        // repeated "1" does not grant the same reward twice.
        if(str == "1")
        {
            if (ShopMenu.IsClickGems)
            {
                EventRecorder("激励-购买宝石", "E:购买宝石");
                ShopMenu.IsClickGems = false;
                // 50 gems are added and the top menu refreshed here, before ShopMenu.GetFreeGems
                // is called.
                PlayerDataManager.AddGems(50, false);
                MenuController.UpdateTopMenu();
                // FindObjectOfType needs a live ShopMenu in the scene when the callback arrives;
                // the menus used below need the same.
                FindObjectOfType<ShopMenu>().GetFreeGems();
            }
            if (ShopMenu.IsClickFreeChestItem)
            {
                EventRecorder("激励-购买宝箱", "F:购买宝箱");
                ShopMenu.IsClickFreeChestItem = false;
                FindObjectOfType<ShopMenu>().GetFreeChestItem();
            }
            if (GameMenu.IsRevive)
            {
                EventRecorder("激励-免费复活", "N:免费复活");
                GameMenu.IsRevive = false;
                FindObjectOfType<GameMenu>().Revive();
            }
            if (BoosterPopup.IsBuyBoosterVideoAd)
            {
                EventRecorder("激励-免费升级道具", "O:免费升级道具");
                BoosterPopup.IsBuyBoosterVideoAd = false;
                FindObjectOfType<BoosterPopup>().BuyBoosterVideoAd();
            }
            if (GarageMenu.IsToTry)
            {
                EventRecorder("激励-免费试玩坦克", "Q:免费试玩坦克");
                GarageMenu.IsToTry = false;
                FindObjectOfType<GarageMenu>().ToTry();
            }
        }
        else if (str == "2" || str == "3")
        {
            // Results "2" and "3" only record a tracking event and grant nothing.
            Instance.EventRecorder("全屏正常结束次数", "B:全屏视频完整播放");
        }
    }
    #endregion
}
