/*
 * Plays the game's scenes through a test host and checks what each menu, button and driving move
 * leaves behind in scene state, PlayerPrefs, timing and the captured error log. The constructor
 * sends Console.Error to a StringWriter and starts the host from scene 0, so each test begins at
 * the loading scene and asserts on the "[ads]", "[audio]" and "[url]" lines the game writes there.
 * Small helpers chain into longer runs: ToLevels waits out the splash, Unlock reloads level
 * selection with a saved MaxPlayed, Play picks a level and bus, and Park or Hit drive the bus.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's scenes from scene 0, with ads on unless it taps NoAds.
public class GameTests
{
    /// <summary>
    /// Collects everything written to Console.Error during one test; tests clear its StringBuilder
    /// before a step when only that step's output should be checked.
    /// </summary>
    readonly StringWriter log = new StringWriter();

    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets a fresh log and a fresh start
    /// of the host.
    /// </summary>
    public GameTests()
    {
        Console.SetError(log);
        Host.Start();
    }

    static string Scene => SceneManager.GetActiveScene().name;
    static bool Shown(string name) => Host.Find(name)?.activeInHierarchy == true;
    /// <summary>
    /// A level counts as locked when its button is not interactable.
    /// </summary>
    static bool Locked(string level) => !Host.Find(level).GetComponent<Button>().interactable;
    static Transform Bus => Host.Find("PlayerCar").transform;
    static HitCaution Caution => Bus.GetComponent<HitCaution>();
    static Image HealthBar => Host.Find("HealthImg").GetComponent<Image>();

    /// <summary>
    /// Seven seconds clears the six-second splash, so the Play button on the main menu can be
    /// clicked.
    /// </summary>
    static void ToLevels()
    {
        Host.Wait(7);
        Host.Click("Play");
    }

    // As a saved game that opened the levels up to this one.
    static void Unlock(int maxPlayed)
    {
        PlayerPrefs.SetInt("MaxPlayed", maxPlayed);
        Host.Click("Back");
        Host.Click("Play");
    }

    static void Play(int level = 1, int bus = 1)
    {
        Host.Click("Level" + level);
        Host.Click("Next");
        Host.Click("Bus" + bus);
        Host.Click("OkObj");
    }

    /// <summary>
    /// The first drive is stopped at the barrier near z 17.2, the ten-second wait covers the
    /// attendant and barrier sequence (about nine seconds), and the second drive goes on into the
    /// parking spot.
    /// </summary>
    static void Park()
    {
        Host.Drive(0, 60);
        Host.Wait(10);
        Host.Drive(0, 60);
    }

    /// <summary>
    /// Each call counts as one hit, costing 25 health points, as the health test traces from 100
    /// down to 0.
    /// </summary>
    static void Hit()
    {
        Host.Drive(-4, 9);
        Host.Wait(1.1f);
        Host.Drive(0, 5);
    }

    [Fact]
    public void LoadingAndSplashReachTheMainMenuSixSecondsAfterTheSplashStarts()
    {
        // The splash is already showing just after start and still showing at 5.92 s, but the main
        // menu is up by 6.12 s.
        Host.Wait(0.02f);
        Assert.Equal("Splash", Scene);
        Host.Wait(5.9f);
        Assert.Equal("Splash", Scene);
        Host.Wait(0.2f);
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void SoundOffAndOnAreSavedPauseAndSwapTheButtons()
    {
        Host.Wait(7);
        Host.Click("SoundOff");
        // Sound off saves 0, pauses the listener and swaps which button is visible; the default of
        // 1 means a missing key reads as sound on.
        Assert.Equal((0, true, true, false), (PlayerPrefs.GetInt("IsSoundOn", 1), AudioListener.pause, Shown("SoundOn"), Shown("SoundOff")));
        Host.Click("SoundOn");
        Assert.Equal((1, false, false, true), (PlayerPrefs.GetInt("IsSoundOn"), AudioListener.pause, Shown("SoundOn"), Shown("SoundOff")));
    }

    [Fact]
    public void PlayGoesToLevelSelection()
    {
        ToLevels();
        Assert.Equal(("LevelSelection", false), (Scene, AudioListener.pause));
    }

    [Fact]
    public void QuitShowsItsAdThenTheDialog()
    {
        Host.Wait(7);
        Host.Click("Quit");
        // With ads on, Quit writes its ad line before the dialog opens.
        Assert.Contains("[ads] ShowLevelPauseCompleteQuitAds Quit", log.ToString());
        Assert.True(Shown("QuitDialogue"));
        Host.Click("DontQuit");
        Assert.False(Shown("QuitDialogue"));
        Host.Click("Quit");
        Host.Click("YesQuit");
        Assert.True(Engine.HasQuit);
    }

    [Fact]
    public void NoAdsRemovesTheQuitAdAndShortensTheSplash()
    {
        ToLevels();
        Host.Click("Back");
        Host.Click("NoAds");
        log.GetStringBuilder().Clear();
        Host.Click("Quit");
        Assert.True(Shown("QuitDialogue"));
        Assert.DoesNotContain("ShowLevelPauseCompleteQuitAds", log.ToString());
        Host.Click("DontQuit");
        Host.Click("Play");
        Play();
        Host.Click("Pause");
        Host.Click("MainMenu");
        // After NoAds, returning to the main menu shows the splash for about two seconds instead
        // of six.
        Host.Wait(1.8f);
        Assert.Equal("Splash", Scene);
        Host.Wait(0.2f);
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void LevelSelectionClearsPrefsOnceAndOpensLevelsUpToMaxPlayed()
    {
        Host.Wait(7);
        Host.Click("SoundOff");
        Host.Click("Play");
        // Entering level selection the first time wipes PlayerPrefs, so the sound setting saved
        // just before is gone.
        Assert.False(PlayerPrefs.HasKey("IsSoundOn"));
        // With MaxPlayed unset only Level1 is open; after Unlock(2) levels up to Level3 open, one
        // past the saved value.
        Assert.Equal((false, true), (Locked("Level1"), Locked("Level2")));
        Unlock(2);
        Assert.Equal(2, PlayerPrefs.GetInt("MaxPlayed"));
        Assert.Equal((false, true), (Locked("Level3"), Locked("Level4")));
    }

    [Fact]
    public void ChoosingALevelAndAControlSavesBoth()
    {
        ToLevels();
        Unlock(19);
        Host.Click("Level3");
        Host.Click("Control3");
        // Level and control indices are zero-based: Level3 and Control3 both save 2.
        Assert.Equal((2, 2, 2), (PlayerPrefs.GetInt("LevelIndex"), LevelSelection.Currentlevel, PlayerPrefs.GetInt("ControlIndex")));
        Assert.True(Shown("ControlsMenu"));
        Assert.Equal(Host.Find("Control3").transform.position, Host.Find("ControlRing").transform.position);
    }

    [Fact]
    public void BackButtonsGoBackWithAdsOnAndWithAdsRemoved()
    {
        ToLevels();
        Host.Click("Level1");
        Host.Click("BackToLevels");
        Assert.False(Shown("ControlsMenu"));
        Host.Click("Back");
        Assert.Equal("MainMenu", Scene);
        Assert.Contains("[ads] ShowLevelPauseCompleteQuitAds SettingBack", log.ToString());
        Assert.Contains("[ads] ShowLevelPauseCompleteQuitAds LevelSelectionBack", log.ToString());
        Host.Click("NoAds");
        Host.Click("Play");
        log.GetStringBuilder().Clear();
        Host.Click("Level1");
        Host.Click("BackToLevels");
        Assert.False(Shown("ControlsMenu"));
        Host.Click("Back");
        Assert.Equal("MainMenu", Scene);
        Assert.DoesNotContain("ShowLevelPauseCompleteQuitAds", log.ToString());
    }

    [Fact]
    public void TheChosenBusMaterialIsOnTheBus()
    {
        ToLevels();
        Play(bus: 3);
        Assert.Equal("Bus3", Bus.GetComponent<Renderer>().material.name);
    }

    [Fact]
    public void GamePlayShowsTheChosenLevelAndItsObjectiveWithTimeStopped()
    {
        ToLevels();
        Unlock(19);
        Host.Click("Level5");
        Host.Click("Next");
        Host.Click("Bus1");
        Assert.Equal(new[] { "Level5" }, GameManager.Instance.Levels.Where(level => level.activeSelf).Select(level => level.name));
        Assert.Equal(Host.Find("Level5").transform.Find("PlayerPos").position, Bus.position);
        // While the objective is shown, time is stopped at exactly 0, unlike pause, which uses
        // 0.0001.
        Assert.Equal((0f, true, false), (Time.timeScale, Shown("ObjectiveBg"), AudioListener.pause));
        Assert.Equal(GameManager.Instance.ObjStr[0], GameManager.Instance.ObjText.text);
        Host.Click("OkObj");
        Assert.Equal((1f, false), (Time.timeScale, Shown("ObjectiveBg")));
    }

    [Fact]
    public void PauseResumeRestartAndMainMenu()
    {
        ToLevels();
        Play();
        Host.Click("Pause");
        // Pause sets timeScale to 0.0001 rather than 0, and Resume restores 1.
        Assert.Equal((0.0001f, true, true), (Time.timeScale, AudioListener.pause, Shown("LevelPausedBg")));
        Host.Click("Resume");
        Assert.Equal((1f, false, false), (Time.timeScale, AudioListener.pause, Shown("LevelPausedBg")));
        Host.Drive(0, 5);
        Host.Click("Pause");
        Host.Click("Restart");
        // Restart puts the bus back at the origin and shows the objective again.
        Assert.Equal((new Vector3(), true), (Bus.position, Shown("ObjectiveBg")));
        Host.Click("OkObj");
        Host.Click("Pause");
        Host.Click("MainMenu");
        Assert.Equal("Splash", Scene);
    }

    [Fact]
    public void TheBarrierHoldsTheBusOnceWhileTheAttendantHandsOverTheTicket()
    {
        ToLevels();
        Play();
        Host.Drive(0, 60);
        Rigidbody body = Bus.GetComponent<Rigidbody>();
        // The barrier stops the bus at z 17.2, makes its body kinematic and hides the controls.
        Assert.Equal((17.2f, true, false), ((float)Math.Round(Bus.position.z, 1), body.isKinematic, Shown("Controls")));
        Host.Wait(1);
        // Within one second the attendant reaches the bus door.
        Assert.True(Vector3.Distance(Host.Find("ParkingMan").transform.position, Bus.Find("CarDoor").position) < 0.5f);
        Host.Wait(3.5f);
        // The bus is still held at 4.5 s and released by 5 s, when the barrier animates and the
        // fade image shows; by 9 s the controls return and the fade and attendant are gone.
        Assert.True(body.isKinematic);
        Host.Wait(0.5f);
        Assert.Equal((false, true, true), (body.isKinematic, Host.Find("Barrier").GetComponent<Animator>().enabled, Shown("FadeImg")));
        Host.Wait(4);
        Assert.Equal((true, false, false), (Shown("Controls"), Shown("FadeImg"), Shown("ParkingMan")));
        // Driving back over the barrier spot does not stop the bus again, so it reaches z 25 with
        // a non-kinematic body.
        Host.Drive(0, 10);
        Host.Drive(0, 25);
        Assert.Equal((25f, false), (Bus.position.z, body.isKinematic));
    }

    [Fact]
    public void TheCheckpointFiresWhenTheBusEnters()
    {
        ToLevels();
        Play();
        int fired = 0;
        Host.Find("Checkpoint").GetComponent<Checkpoint>().CheckpointActivated += () => fired++;
        Host.Drive(0, 60);
        Host.Wait(10);
        // After the barrier, the checkpoint has not fired at z 36 and fires exactly once by z 45.
        Host.Drive(0, 36);
        Assert.Equal(0, fired);
        Host.Drive(0, 45);
        Assert.Equal(1, fired);
    }

    [Fact]
    public void ParkingInLineCompletesTheLevelOnceAndPaysForTheTimeLeft()
    {
        ToLevels();
        Play();
        Host.Drive(0, 60);
        Host.Wait(10);
        Host.Drive(0, 56);
        Assert.True(Shown("Fill"));
        // Partway into the spot the fill bar shows at 0.8; driving to z 60 completes the level.
        Assert.Equal(0.8f, Host.Find("FillImg").GetComponent<Image>().fillAmount, 3);
        Host.Drive(0, 60);
        // Pay is two coins for each second left on the timer, rounded to whole seconds; the saved
        // total and MaxPlayed 1 appear after another second.
        int coins = 2 * Mathf.RoundToInt(Timer.Instance.totalTimeSec);
        Assert.True(Shown("LevelCompletedBg"));
        Assert.Equal("Coins :" + coins, GameManager.Instance.CoinsText.text);
        Host.Wait(1);
        Assert.Equal((coins, 1), (PlayerPrefs.GetInt("Coins"), PlayerPrefs.GetInt("MaxPlayed")));
    }

    [Fact]
    public void EnteringTheSpotFacingAwayShowsTheHintForTwoSeconds()
    {
        ToLevels();
        Play();
        Host.Drive(0, 60);
        Host.Wait(10);
        // The loop out to x 12 brings the bus into the spot facing away, which shows the
        // turn-around hint for two seconds.
        Host.Drive(12, 45);
        Host.Drive(12, 80);
        Host.Drive(0, 64);
        Assert.True(Shown("TurnAroundText"));
        Host.Wait(2);
        Assert.False(Shown("TurnAroundText"));
    }

    [Fact]
    public void EachHitLowersHealthThenSmokeFireAndTheLevelFails()
    {
        ToLevels();
        Play();
        // Health falls 100, 75, 50, 25, 0; smoke appears at 25, fire at 0, and the bar fill is
        // health over 100, so 0.75, 0.5, 0.25, 0.
        foreach (var (health, smoke, fire) in new[] { (75f, false, false), (50f, false, false), (25f, true, false), (0f, true, true) })
        {
            Hit();
            Assert.Equal((health, smoke, fire), (Caution.PlayerHealth, Shown("Smoke"), Shown("Fire")));
            Assert.Equal(health / 100, HealthBar.fillAmount, 3);
        }
        Assert.True(Shown("LevelFailedBg"));
    }

    [Fact]
    public void ReviveRunsTimeAgainWithFullHealth()
    {
        ToLevels();
        Play();
        for (int i = 0; i < 4; i++)
            Hit();
        Host.Click("Revive");
        Assert.Equal((1f, 100f, 1f), (Time.timeScale, Caution.PlayerHealth, HealthBar.fillAmount));
        float timeLeft = Timer.Instance.totalTimeSec;
        Host.Wait(1);
        // After reviving, the timer counts down again, about one second per second of play.
        Assert.Equal(timeLeft - 1, Timer.Instance.totalTimeSec, 1);
    }

    [Fact]
    public void NextLoadsTheNextLevel()
    {
        ToLevels();
        Play();
        Park();
        Host.Click("Next");
        // Next from Level1 activates Level2 and saves LevelIndex 1.
        Assert.Equal((false, true, 1), (Host.Find("Level1").activeSelf, Host.Find("Level2").activeSelf, PlayerPrefs.GetInt("LevelIndex")));
        // Setting the saved index to 19 and restarting loads Level20; Next there keeps Level20
        // active and the index at 19.
        PlayerPrefs.SetInt("LevelIndex", 19);
        Host.Click("OkObj");
        Host.Click("Pause");
        Host.Click("Restart");
        Host.Click("OkObj");
        Park();
        Host.Click("Next");
        Assert.Equal((true, 19), (Host.Find("Level20").activeSelf, PlayerPrefs.GetInt("LevelIndex")));
    }

    [Fact]
    public void LinksOpenTheirAddresses()
    {
        Host.Wait(7);
        Host.Click("RateUs");
        Host.Click("MoreApps");
        Host.Click("Privacy");
        // Each link button writes its address as a "[url]" line to the captured log.
        Assert.Contains("[url] https://play.google.com/store/apps/details?id=com.example.bus.parking", log.ToString());
        Assert.Contains("[url] https://play.google.com/store/apps/developer?id=Example%20Studio", log.ToString());
        Assert.Contains("[url] http://studio.example/privacy-policy-guidelines.html", log.ToString());
    }

    [Fact]
    public void MaxPlayedGrowsOnlyWhenTheFurthestOpenLevelIsClearedAndNeverPast19()
    {
        ToLevels();
        Unlock(19);
        Play(20);
        Park();
        // Clearing Level20 with MaxPlayed already 19 leaves it at 19, and clearing Level1 later
        // does not lower or raise it.
        Assert.Equal(19, PlayerPrefs.GetInt("MaxPlayed"));
        Host.Click("MainMenu");
        ToLevels();
        Play();
        Park();
        Assert.Equal(19, PlayerPrefs.GetInt("MaxPlayed"));
    }

    [Fact]
    public void AButtonWordThatNoCaseNamesOnlyPlaysTheClick()
    {
        Host.Wait(7);
        log.GetStringBuilder().Clear();
        // An unknown button word reaches neither menu's cases, so the only output is the click
        // sound and time keeps running.
        Host.Find("MainMenu").GetComponent<MainMenu>().OnButtonClick("Settings");
        Assert.Equal("[audio] BtnClick", log.ToString().Trim());
        Host.Click("Play");
        Play();
        log.GetStringBuilder().Clear();
        GameManager.Instance.OnButtonClick("Settings");
        Assert.Equal("[audio] BtnClick", log.ToString().Trim());
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void AClosedAdHidesTheAdPanelOnceAndClearsItsFlag()
    {
        ToLevels();
        Play();
        // Running pause twice shows that the ad panel appears on each pause and is hidden within
        // 0.3 s, with isPause cleared each time.
        for (int i = 0; i < 2; i++)
        {
            Host.Click("Pause");
            Assert.True(Shown("Adpanel"));
            Host.Wait(0.3f);
            Assert.Equal((false, false), (Shown("Adpanel"), AdsTypeAndDefaultSetting.isPause));
            Host.Click("Resume");
        }
    }
}
