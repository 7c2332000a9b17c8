// Stands in for the ad networks, which cannot be had here: each call only says what it would do,
// and a full-screen ad closes at once, raising the flag of its type.
using System.Runtime.CompilerServices;
using UnityEngine;

public class AdsManager
{
    public static AdsManager Instance = new AdsManager();

    public static string AdmobBannerIdTop, AdmobBannerIdTopRight, AdmobBannerIdLeft, AdmobBannerIdRight, AdmobInterstitialId,
        AdmobNativeExpressIdAtBottomLeft, AdmobNativeExpressIdAtBottomRight, AdmobrewardBasedVideoId, FacebookInterstitialId, FacebookBannerId;

    static void Log(string id = "", [CallerMemberName] string call = "") => Debug.Log("[ads] " + call + " " + id);

    public void InitStartAppInterstitial(string id) => Log(id);
    public void InitUnityadd(string id) => Log(id);
    public void InitHeyzapAds(string id) => Log(id);
    public void InitAppLovin(string key) => Log(key);
    public void LoadAdmobInterstitial() => Log();
    public void LoadAdmobRewardBasedVideo() => Log();
    public void LoadAppLovinInterstitial() => Log();
    public void LoadAppLovinRewardedVideo() => Log();
    public void LoadFacebookInterstitial() => Log();
    public void ShowAdmobNativeExpressAdViewAtBottomLeft() => Log();
    public void ShowAdmobNativeExpressAdViewAtBottomRight() => Log();
    public void ShowAdmobBannerAtTop() => Log();
    public void ShowAdmobBannerAtTopRight() => Log();
    public void ShowAdmobBannerAtBottomLeft() => Log();
    public void ShowAdmobBannerAtBottomRight() => Log();
    public void HideAdmobBannerAtBottomLeft() => Log();
    public void HideAdmobBannerAtBottomRight() => Log();
    public void ShowStartAppSplash() => Log();
    public void ShowGameLoadingAds() => Log();

    public void ShowLevelPauseCompleteQuitAds(string type)
    {
        Log(type);
        switch (type)
        {
            case AdsTypeAndDefaultSetting.Pause: AdsTypeAndDefaultSetting.isPause = true; break;
            case AdsTypeAndDefaultSetting.levelcomplete: AdsTypeAndDefaultSetting.islevelcomplete = true; break;
            case AdsTypeAndDefaultSetting.Quit: AdsTypeAndDefaultSetting.isQuit = true; break;
            case AdsTypeAndDefaultSetting.SettingBack: AdsTypeAndDefaultSetting.isSettingBack = true; break;
            case AdsTypeAndDefaultSetting.LevelSelectionBack: AdsTypeAndDefaultSetting.isLevelSelectionBack = true; break;
        }
    }

    public void ShowLevelFailedAds()
    {
        Log();
        AdsTypeAndDefaultSetting.islevelFailed = true;
    }
}

public class NativeAdTest_Left
{
    public static string FacebookNativeIdLeft;
}

public class NativeAdTest_Right
{
    public static string FacebookNativeIdRight;
}
