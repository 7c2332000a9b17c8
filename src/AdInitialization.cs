/*
 * Sets up ads for the app and then moves on to the next scene. Unless the "Removeads" preference
 * is set, Start trims the Inspector-entered IDs and copies them into static fields on AdsManager
 * and the two native-ad classes. It then loads and shows ads from several networks. Two timed
 * Invoke calls follow: ShowGameLoading fires two seconds before ShowNextLevel, which loads the
 * next scene in build order.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AdInitialization : MonoBehaviour
{
    [SerializeField]
    private string AdmobBannerIdTop;
    [SerializeField]
    private string AdmobBannerIdTopRight;

    [SerializeField]
    private string AdmobBannerIdLeft;
    [SerializeField]
    private string AdmobBannerIdRight;

    [SerializeField]
    private string AdmobInterstitialId;
    [SerializeField]
    private string AdmobNativeExpressIdAtBottomLeft;
    [SerializeField]
    private string AdmobNativeExpressIdAtBottomRight;
    [SerializeField]
    private string AdmobrewardBasedVideoId;
    [SerializeField]
    private string UnityId;
    [SerializeField]
    private string StartappId;
    [SerializeField]
    private string HeyzapId;
    [SerializeField]
    private string AppLovin_sdk_Key;
    /// <summary>
    /// Seconds before the next scene loads. With the default 6, the loading ad is requested at 4 s.
    /// Start lowers it to 2 when ads are removed.
    /// </summary>
    [SerializeField]
    float loadingtime = 6f;

    [SerializeField]
    private string FacebookBannerId;

   

    [SerializeField]
    private string FacebookInterstitialId;
   
    [SerializeField]
    private string FacebookNativeIdLeft;
    [SerializeField]
    private string FacebookNativeIdRight;

    // Use this for initialization
    void Awake()
    {
        // Invoke runs on scaled time, and GameManager leaves timeScale at 0 or 0.0001 in some
        // states, so it is reset here before Start schedules anything.
        Time.timeScale = 1f;
        // This runs in Awake whether or not ads are removed, so the StartApp setup happens before
        // any Start method.
        AdsManager.Instance.InitStartAppInterstitial(StartappId);
    }
    void Start()
    {
        // GetInt returns 0 for a missing key, so ads are on until "Removeads" is stored as
        // nonzero.
        if (PlayerPrefs.GetInt("Removeads") == 0)
        {
            // The static IDs are assigned before any of the load and show calls below.
            AdsManager.AdmobBannerIdTop = AdmobBannerIdTop.Trim();
            AdsManager.AdmobBannerIdTopRight = AdmobBannerIdTopRight.Trim();
            AdsManager.AdmobBannerIdLeft = AdmobBannerIdLeft.Trim();
            AdsManager.AdmobBannerIdRight = AdmobBannerIdRight.Trim();
            AdsManager.AdmobInterstitialId = AdmobInterstitialId.Trim();
            AdsManager.AdmobNativeExpressIdAtBottomLeft = AdmobNativeExpressIdAtBottomLeft.Trim();
            AdsManager.AdmobNativeExpressIdAtBottomRight = AdmobNativeExpressIdAtBottomRight.Trim();
            AdsManager.AdmobrewardBasedVideoId = AdmobrewardBasedVideoId.Trim();
            AdsManager.FacebookInterstitialId = FacebookInterstitialId.Trim();
            AdsManager.FacebookBannerId = FacebookBannerId.Trim();
            NativeAdTest_Left.FacebookNativeIdLeft = FacebookNativeIdLeft.Trim();
            NativeAdTest_Right.FacebookNativeIdRight = FacebookNativeIdRight.Trim();

            AdsManager.Instance.LoadAdmobInterstitial();
            AdsManager.Instance.LoadAdmobRewardBasedVideo();
            AdsManager.Instance.ShowAdmobNativeExpressAdViewAtBottomLeft();
            AdsManager.Instance.ShowAdmobNativeExpressAdViewAtBottomRight();
            AdsManager.Instance.ShowAdmobBannerAtTop();
            AdsManager.Instance.ShowAdmobBannerAtTopRight();
            AdsManager.Instance.ShowAdmobBannerAtBottomLeft();
            AdsManager.Instance.ShowAdmobBannerAtBottomRight();
            AdsManager.Instance.InitUnityadd(UnityId.Trim());
            AdsManager.Instance.ShowStartAppSplash();
            AdsManager.Instance.InitHeyzapAds(HeyzapId.Trim());
            AdsManager.Instance.InitAppLovin(AppLovin_sdk_Key.Trim());
            AdsManager.Instance.LoadAppLovinInterstitial();
            AdsManager.Instance.LoadAppLovinRewardedVideo();
            AdsManager.Instance.LoadFacebookInterstitial();
            // With loadingtime 6 this fires at 4 s, two seconds ahead of the scene change
            // scheduled below.
            Invoke("ShowGameLoading", loadingtime - 2);
        }
        else
        {
            loadingtime = 2f;
        }
        // Invoke finds methods by string name, so renaming ShowNextLevel or ShowGameLoading breaks
        // these calls silently.
        Invoke("ShowNextLevel", loadingtime);
        AdsTypeAndDefaultSetting.ClassDefaultSetting();

    }

    void ShowBanner()
    {
        AdsManager.Instance.ShowAdmobBannerAtTop();
    }

    void ShowNextLevel()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
    void ShowGameLoading()
    {
        AdsManager.Instance.ShowGameLoadingAds();
    }


}
