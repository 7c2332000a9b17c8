/*
 * Runs the main menu: it applies the saved sound setting on start and routes every menu button
 * through OnButtonClick by a string name, ending each with a click sound. Play and Quit show ads
 * only while Removeads is 0; for Quit, the ad branch leaves opening the dialog to Update, which
 * polls AdsTypeAndDefaultSetting.isQuit. NoAds sets Removeads to 1, which also turns off the ad
 * branches in LevelSelection.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class MainMenu : MonoBehaviour
{
    public GameObject LoadingImg;

    public GameObject SoundOnBtn,SoundOffBtn;

    public GameObject QuitDialogue;

    // Use this for initialization
    void Start ()
    {
        // Resets the time scale so that scaled timers, such as the WaitForSeconds in loadingScene,
        // run at normal speed.
        Time.timeScale = 1;
        AdsManager.Instance.HideAdmobBannerAtBottomRight();
        // A missing IsSoundOn counts as on, here as in LevelSelection and GamePlay.
        if (PlayerPrefs.GetInt("IsSoundOn", 1) == 0)
        {
            AudioListener.pause = true;
        }
        else
        {
            AudioListener.pause = false;
        }
        SoundManager.Instance.PlayBG(SoundManager.Instance.MMSound, 0.5f);

    }
    private void Update()
    {
        if (AdsTypeAndDefaultSetting.isQuit)
        {
            Quit();
            AdsTypeAndDefaultSetting.ClassDefaultSetting();
        }
    }
    public void Quit()
    {
        QuitDialogue.SetActive(true);
    }
    public void OnButtonClick(string BtnType)
    {
        // A name that matches no case changes nothing but still reaches the click sound below.
        switch (BtnType)
        {
            case "SoundOn":
                PlayerPrefs.SetInt("IsSoundOn", 1);
                AudioListener.pause = false;
                SoundOnBtn.SetActive(false);
                SoundOffBtn.SetActive(true);
                // Music restarts only on SoundOn; SoundOff relies on pausing AudioListener alone.
                SoundManager.Instance.PlayBG(SoundManager.Instance.MMSound, 0.5f);
                break;
            case "SoundOff":
                PlayerPrefs.SetInt("IsSoundOn", 0);
                AudioListener.pause = true;
                SoundOnBtn.SetActive(true);
                SoundOffBtn.SetActive(false);
                break;
            case "Play":
                LoadingImg.SetActive(true);
                SceneManager.LoadScene("LevelSelection");
                StartCoroutine(loadingScene());
               
                        if (PlayerPrefs.GetInt("Removeads") == 0)
                        {
                            AdsManager.Instance.ShowGameLoadingAds();
                        }
                
                break;
            case "RateUs":
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.bus.parking");
                break;
            case "MoreApps":
                Application.OpenURL("https://play.google.com/store/apps/developer?id=Example%20Studio&hl=en");
                break;
            case "Quit":
                if (PlayerPrefs.GetInt("Removeads") == 0)
                {
                    AdsManager.Instance.ShowLevelPauseCompleteQuitAds(AdsTypeAndDefaultSetting.Quit);
                }
                else
                {
                    Quit();
                }
                break;
            case "YesQuit":
                // Application.Quit has no effect inside the Unity editor.
                Application.Quit();
                break;
            case "DontQuit":
                QuitDialogue.SetActive(false);
                break;
            case "NoAds":
                Debug.Log("NoAds");
                PlayerPrefs.SetInt("Removeads", 1);
                break;

        }
        // Runs after every case, so each button also plays the click.
        SoundManager.Instance.PlayBtnClick(SoundManager.Instance.BtnClick);
    }

    IEnumerator loadingScene()
    {

        // WaitForSeconds counts scaled time, which Start sets to 1.
        yield return new WaitForSeconds(4);
        SceneManager.LoadScene("LevelSelection");
    }
    public void pricy()
    {
        Application.OpenURL("http://studio.example/privacy-policy-guidelines.html");
    }
}
