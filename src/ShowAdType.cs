/// <summary>
/// 广告类型: banner, interstitial (插屏), full-screen video and rewarded video.
/// </summary>
public enum ShowAdType
{
    Banner,
    ChaPing,
    VideoAD,
    Reward
}
