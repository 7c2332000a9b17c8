/*
 * Drives the level-selection screen: it unlocks level buttons up to the saved MaxPlayed progress,
 * stores the chosen level and control scheme in PlayerPrefs, and moves the highlight rings onto
 * the saved choices. Back actions either change the screen at once or, while Removeads is 0, hand
 * off to an ad call. Update then polls AdsTypeAndDefaultSetting flags to finish the matching back
 * action and calls ClassDefaultSetting afterwards. Picking a level opens ControlsMenu, and
 * NextToGp moves on to VehicleSelection.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelSelection : MonoBehaviour
{
    /// <summary>
    /// Static, so the chosen level index outlives the scene change to VehicleSelection, alongside
    /// the LevelIndex pref.
    /// </summary>
    public static int Currentlevel=0;
    public GameObject[] LevelBtns;
    public GameObject[] ControlBtns;
    public GameObject LoadingBg;
    public GameObject ControlsMenu;
    public GameObject LevelRing;
    public GameObject ControlRing;
    // Use this for initialization
    void Awake()
    {
		
        // When the marker key is absent, every saved pref is wiped, so progress, sound and ad
        // settings all restart from defaults; setting the marker keeps this from happening on
        // later runs.
        if (!PlayerPrefs.HasKey("abcd"))
        {
            PlayerPrefs.DeleteAll();
            PlayerPrefs.SetInt("abcd", 1);
        }
    }

    private void Start()
    {
        Time.timeScale = 1;
        UpdatGui();

        // A missing IsSoundOn reads as on, as in the main menu.
        if (PlayerPrefs.GetInt("IsSoundOn", 1) == 0)
        {
            AudioListener.pause = true;
        }
        else
        {
            AudioListener.pause = false;
        }
        SoundManager.Instance.PlayBG(SoundManager.Instance.MMSound,0.5f);
        AdsManager.Instance.HideAdmobBannerAtBottomLeft();
        AdsManager.Instance.HideAdmobBannerAtBottomRight();

    }
    private void Update()
    {
        // The ad branches of BackTolevels and BackToMain change no screen themselves; here the
        // screen changes only once one of these flags is set.
        if(AdsTypeAndDefaultSetting.isSettingBack)
            {
            BackTolevelsOriginal();
            AdsTypeAndDefaultSetting.ClassDefaultSetting();
        }
        else if(AdsTypeAndDefaultSetting.isLevelSelectionBack)
        {
            BackToMainOriginal();
            AdsTypeAndDefaultSetting.ClassDefaultSetting();
        }

    }
    private void BackToMainOriginal()
    {
        SceneManager.LoadScene("MainMenu");

    }
    public void BackToMain()
    {
        SoundManager.Instance.PlayBtnClick(SoundManager.Instance.BtnClick);
        // GetInt returns 0 for a missing key, so ads are shown until Removeads has been set to 1.
        if (PlayerPrefs.GetInt("Removeads") == 0)
        {
            AdsManager.Instance.ShowLevelPauseCompleteQuitAds(AdsTypeAndDefaultSetting.LevelSelectionBack);
        }
        else
        {
            BackToMainOriginal();
        }
    }
    private void BackTolevelsOriginal()
    {
        AdsManager.Instance.HideAdmobBannerAtBottomLeft();
        ControlsMenu.SetActive(false);
    }
    public void BackTolevels()
    {
        if (PlayerPrefs.GetInt("Removeads") == 0)
        {
            AdsManager.Instance.ShowLevelPauseCompleteQuitAds(AdsTypeAndDefaultSetting.SettingBack);
        }
        else
        {
            BackTolevelsOriginal();
        }
    }
    public void NextToGp()
    {
        LoadingBg.SetActive(true);
        SoundManager.Instance.PlayBtnClick(SoundManager.Instance.BtnClick);
        SceneManager.LoadScene("VehicleSelection");
    }
    public void SelectLevel(int LevelIndex)
    {
        Currentlevel = LevelIndex;
        PlayerPrefs.SetInt("LevelIndex", LevelIndex);
        ControlsMenu.SetActive(true);
        AdsManager.Instance.ShowAdmobBannerAtBottomLeft();
        SoundManager.Instance.PlayBtnClick(SoundManager.Instance.BtnClick);
    }
    public void ControlIndex(int index)
    {
        PlayerPrefs.SetInt("ControlIndex",index);
        ControlRing.transform.position = ControlBtns[index].transform.position;
        SoundManager.Instance.PlayBtnClick(SoundManager.Instance.BtnClick);

    }
    public void UpdatGui()
    {
        foreach (GameObject b in LevelBtns)
        {
            b.GetComponent<Button>().interactable = false;
        }
        // The bound is inclusive: with MaxPlayed 2, buttons 0, 1 and 2 become interactable, and a
        // missing MaxPlayed reads as 0, which unlocks only the first. MaxPlayed must stay below
        // LevelBtns.Length.
        for (int i = 0; i <= PlayerPrefs.GetInt("MaxPlayed"); i++)
        {
            LevelBtns[i].GetComponent<Button>().interactable = true;
        }
        LevelBtns[0].GetComponent<Button>().enabled = true;
        // Both rings fall back to index 0 when nothing has been picked yet; the saved indices must
        // be valid for their arrays.
        LevelRing.transform.position = LevelBtns[PlayerPrefs.GetInt("LevelIndex", 0)].transform.position;
        ControlRing.transform.position = ControlBtns[PlayerPrefs.GetInt("ControlIndex", 0)].transform.position;

    }
    public void back()
    {
        SceneManager.LoadScene("MainMenu");
    }
    public void backs()
    {
        ControlsMenu.SetActive(false);
    }
}
