/*
 * Runs a gameplay scene. Start activates the level picked by the saved "LevelIndex", applies the
 * "CarIndex" material to the bus, moves the player car to that level's PlayerPos child, and
 * freezes time behind the objective panel until "OkObj" is pressed. HitCaution and
 * ParkingSpotTrigger end the level through OnLevelFailed and OnLevelComplete. Both of these nearly
 * freeze time and show a result panel. When ads are not removed, they also open an ad panel, and
 * AdsCor requests an ad 0.3 real seconds later. Update closes that panel once
 * AdsTypeAndDefaultSetting reports pause, complete or fail, then resets those flags.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance;

    public GameObject ObjectiveBg;
    public GameObject LevelCompletedBg;
    public GameObject LevelFailedBg;
    public GameObject LevelPausedBg;
    public GameObject LoadingBg;
    public GameObject Adpanel;

    public GameObject PlayerCar;
    public GameObject[] AllCars;
    public GameObject[] IdleCarGroup;
    public Transform PlayerPos;

    public Material[] BusMat;
    public Renderer BusRenderer;

    public GameObject[] Levels;

   public static int LevelIndex;

    public string[] ObjStr;
    public UnityEngine.UI.Text ObjText;
    public UnityEngine.UI.Text CoinsText;
    public UnityEngine.UI.Text AdPanelText;

    

    public int[] IdleGroupIndex;
    
    // Start is called before the first frame update
    void Start()
    {
        Setlevel();
        ShowObj();
        LevelIndex = 0;
        // Unity's == treats a destroyed object as null, so after a scene reload the new manager
        // replaces the stale reference.
        if (Instance == null)
        {
            Instance = this;
        }
        // Find returns null if the active level has no child named "PlayerPos", and the next line
        // would then throw.
        PlayerPos = Levels[PlayerPrefs.GetInt("LevelIndex")].transform.Find("PlayerPos");
        PlayerCar.transform.position = PlayerPos.position;
        PlayerCar.transform.rotation = PlayerPos.rotation;
        SoundManager.Instance.PlayBG(SoundManager.Instance.GPSound,0.5f);
        // The default of 1 means sound plays when no preference is saved yet.
        if (PlayerPrefs.GetInt("IsSoundOn", 1)==0)
        {
            AudioListener.pause = true;
        }
        else
        {
            AudioListener.pause = false;
        }

        AdsManager.Instance.HideAdmobBannerAtBottomLeft();
        AdsManager.Instance.HideAdmobBannerAtBottomRight();
        

    }

    // Update is called once per frame
    void Update()
    {
        if (AdsTypeAndDefaultSetting.isPause || AdsTypeAndDefaultSetting.islevelcomplete || AdsTypeAndDefaultSetting.islevelFailed)
        {
            if (Adpanel.activeSelf==true)
            {
                Adpanel.SetActive(false);
                AdsTypeAndDefaultSetting.ClassDefaultSetting();
            }
        }
    }

    void ShowObj()
    {
        // A timeScale of 0 stops physics and scaled timers until the "OkObj" button sets it back
        // to 1.
        Time.timeScale = 0;
        ObjectiveBg.SetActive(true);
        ObjText.text = string.Empty;
        ObjText.text = ObjStr[0];
    }


    public void OnLevelComplete()
    {
        // MaxPlayed only grows when the furthest unlocked level is beaten and that level is below
        // 19. For example, Currentlevel 5 with MaxPlayed 5 gives 6. Replaying level 3 leaves it at
        // 5.
        if (LevelSelection.Currentlevel == PlayerPrefs.GetInt("MaxPlayed")&& LevelSelection.Currentlevel<19)
        {
            PlayerPrefs.SetInt("MaxPlayed", PlayerPrefs.GetInt("MaxPlayed") + 1);
        }
        if (PlayerPrefs.GetInt("Removeads") == 0)
        {
            AdPanelText.text = "Level Completed";
            Adpanel.SetActive(true);
            StartCoroutine(AdsCor(1));
        }
        
        LevelCompletedBg.SetActive(true);
        PlayerCar.transform.Find("All Audio Sources").gameObject.SetActive(false);

        // Coins are twice the rounded elapsed seconds. For example, 37.6 rounds to 38, which pays
        // 76 coins.
        int Reward = Mathf.RoundToInt(Timer.Instance.totalTimeSec) * 2;
        CoinsManager.Instance.AddCoins(Reward);
        CoinsText.text = "Coins :"+Reward;

        // At 0.0001, scaled waits practically never end, which is why AdsCor waits with
        // WaitForSecondsRealtime.
        Time.timeScale = 0.0001f;
        SoundManager.Instance.PlayBG(SoundManager.Instance.LevelComplete, 0.5f);

    }

    public void OnLevelFailed()
    {
        if (PlayerPrefs.GetInt("Removeads") == 0)
        {
            AdPanelText.text = "Level Failed";
            Adpanel.SetActive(true);
            StartCoroutine(AdsCor(2));
        }
         
        Time.timeScale = 0.0001f;
        LevelFailedBg.SetActive(true);
        PlayerCar.transform.Find("All Audio Sources").gameObject.SetActive(false);
        SoundManager.Instance.PlayBG(SoundManager.Instance.LevelFail, 0.5f);

    }

    /// <summary>
    /// An unrecognised Type runs no case but still plays the click sound.
    /// </summary>
    public void OnButtonClick(string Type)
    {
        switch (Type)
        {
            case "OkObj":
                Time.timeScale = 1;
                ObjectiveBg.SetActive(false);
                break;

            case "Pause":
                AudioListener.pause = true;
                if (PlayerPrefs.GetInt("Removeads") == 0)
                { 
                    AdPanelText.text = "Level Paused";
                    Adpanel.SetActive(true);
                    StartCoroutine(AdsCor(0));
                }
                
                LevelPausedBg.SetActive(true);
                Time.timeScale = 0.0001f;
                break;
            // The scene reloads with the saved LevelIndex unchanged, so the same level starts
            // again.
            case "Restart":
                LoadingBg.SetActive(true);
                SceneManager.LoadSceneAsync("GamePlay");
                break;
            case "Resume":
                // Audio resumes only if the saved sound preference allows it.
                AudioListener.pause = PlayerPrefs.GetInt("IsSoundOn", 1) == 0;
                Time.timeScale = 1;
                // Hides the bottom-left banner that AdsCor shows.
                AdsManager.Instance.HideAdmobBannerAtBottomLeft();
                LevelPausedBg.SetActive(false);
                break;
            case "MainMenu":
                LoadingBg.SetActive(true);
                SceneManager.LoadScene("Splash");
                break;
            case "Next":
                // Advances both the selection counter and the saved index, which stays at the last
                // level; the reloaded scene's Start reads the new index.
                LevelSelection.Currentlevel+=1;
                // For example, with 10 levels and a saved index of 9, the index stays at 9.
                PlayerPrefs.SetInt("LevelIndex", Math.Min(PlayerPrefs.GetInt("LevelIndex")+1, Levels.Length-1));
                SceneManager.LoadScene("GamePlay");
                break;
        }

        SoundManager.Instance.PlayBtnClick(SoundManager.Instance.BtnClick);
    }

    void Setlevel()
    {
       
        // Every level is deactivated first, so only the saved one ends up active. The same is done
        // for AllCars before PlayerCar is re-enabled.
        foreach (GameObject G in Levels)
        {
            G.SetActive(false);
        }
        Levels[PlayerPrefs.GetInt("LevelIndex")].SetActive(true);

        foreach (GameObject G in AllCars)
        {
            G.SetActive(false);
        }
        // CarIndex must be a valid index into BusMat; a missing key gives 0.
        BusRenderer.material = BusMat[PlayerPrefs.GetInt("CarIndex")];
        PlayerCar.SetActive(true);

        SetIdleCars();

    }

    void SetIdleCars()
    {
        // IdleGroupIndex maps a level to an idle-car group, and several levels may share one. For
        // example, IdleGroupIndex[2] = 0 turns on group 0 for level 2.
        IdleCarGroup[IdleGroupIndex[PlayerPrefs.GetInt("LevelIndex")]].SetActive(true);
    }

    /// <summary>
    /// Index 0 means paused, 1 completed and 2 failed. Any other value only shows the banner.
    /// </summary>
    IEnumerator AdsCor(int index)
    {
        yield return new WaitForSecondsRealtime(0.3f);
        AdsManager.Instance.ShowAdmobBannerAtBottomLeft();
        switch (index)
        {
            case 0:
                AdsManager.Instance.ShowLevelPauseCompleteQuitAds(AdsTypeAndDefaultSetting.Pause);
                break;
            case 1:
                AdsManager.Instance.ShowLevelPauseCompleteQuitAds(AdsTypeAndDefaultSetting.levelcomplete);
                break;
            case 2:
                AdsManager.Instance.ShowLevelFailedAds();
                break;


        }

    }

    /// <summary>
    /// Restores full health, refills the health bar and restarts time.
    /// </summary>
    public void revive()
    {
        Time.timeScale = 1f;
        PlayerCar.GetComponent<HitCaution>().PlayerHealth = 100;
        PlayerCar.GetComponent<HitCaution>().HealthImg.GetComponent<UnityEngine.UI.Image>().fillAmount = 1f;
    
    }
}
