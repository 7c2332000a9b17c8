/*
 * Supplies the scene builders Engine.Start receives: loading index i runs entry i's action, which
 * creates objects in Engine.Objects and wires script fields and button callbacks, and those
 * scripts wake in that same Step. Button callbacks close over the script made in the same builder,
 * so a tap reaches that scene's instance. GamePlay shares one UI, one bus and one timer across
 * twenty level roots and hands the same panels to every level's triggers.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// The scenes in build order, each built in code as its scene file would hold it. Every level lies
/// along the same lane, x = 0: start at z = 0, barrier at z = 20, checkpoint at z = 40, spot at z = 60.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Position is the build index, and SceneManager.LoadScene(string) finds an entry by these
    /// names.
    /// </summary>
    public static readonly (string, Action)[] All =
    {
        ("Loading", Loading), ("Splash", Splash), ("MainMenu", MainMenu),
        ("LevelSelection", LevelSelection), ("VehicleSelection", VehicleSelection), ("GamePlay", GamePlay),
    };

    /// <summary>
    /// The parent is set before the position, so x and z are world coordinates that the Transform
    /// turns into a local offset.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, float x = 0, float z = 0, bool active = true)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.parent = parent;
        gameObject.transform.position = new Vector3(x, 0, z);
        gameObject.SetActive(active);
        return gameObject;
    }

    static GameObject Btn(string name, Transform parent, Action onClick, float x = 0, float z = 0, bool active = true)
    {
        GameObject button = Obj(name, parent, x, z, active);
        button.AddComponent<Button>().onClick = onClick;
        return button;
    }

    static GameObject Collider(string name, Transform parent, float x, float z, float radius, bool isTrigger)
    {
        GameObject gameObject = Obj(name, parent, x, z);
        Collider collider = gameObject.AddComponent<Collider>();
        collider.radius = radius;
        collider.isTrigger = isTrigger;
        return gameObject;
    }

    /// <summary>
    /// SoundManager's Awake marks its object kept, so it, its clips and both sources outlive every
    /// later load; no other scene builds a sound object.
    /// </summary>
    static void Loading()
    {
        // global:: is needed because inside this method Loading names the method, not the script
        // type.
        Obj("Loading").AddComponent<global::Loading>();
        GameObject sound = Obj("SoundManager");
        SoundManager manager = sound.AddComponent<SoundManager>();
        manager.MMSound = new AudioClip { name = "MMSound" };
        manager.GPSound = new AudioClip { name = "GPSound" };
        manager.LevelComplete = new AudioClip { name = "LevelComplete" };
        manager.LevelFail = new AudioClip { name = "LevelFail" };
        manager.BtnClick = new AudioClip { name = "BtnClick" };
        manager.MusicSource = sound.AddComponent<AudioSource>();
        manager.ClickSource = sound.AddComponent<AudioSource>();
    }

    static void Splash()
    {
        Obj("AdInitialization").AddComponent<AdInitialization>();
    }

    static void MainMenu()
    {
        Transform canvas = Obj("Canvas").transform;
        MainMenu menu = Obj("MainMenu").AddComponent<MainMenu>();
        menu.LoadingImg = Obj("LoadingImg", canvas, active: false);
        menu.QuitDialogue = Obj("QuitDialogue", canvas, active: false);
        // Each iteration has its own name variable, so every closure passes its own button's name.
        foreach (string name in new[] { "Play", "RateUs", "MoreApps", "Quit", "NoAds" })
            Btn(name, canvas, () => menu.OnButtonClick(name));
        menu.SoundOffBtn = Btn("SoundOff", canvas, () => menu.OnButtonClick("SoundOff"));
        menu.SoundOnBtn = Btn("SoundOn", canvas, () => menu.OnButtonClick("SoundOn"), active: false);
        Btn("Privacy", canvas, menu.pricy);
        foreach (string name in new[] { "YesQuit", "DontQuit" })
            Btn(name, menu.QuitDialogue.transform, () => menu.OnButtonClick(name));
    }

    static void LevelSelection()
    {
        Transform canvas = Obj("Canvas").transform;
        LevelSelection selection = Obj("LevelSelection").AddComponent<LevelSelection>();
        // Names are 1-based and indices 0-based: tapping Level1 calls SelectLevel(0), Level20
        // calls SelectLevel(19).
        selection.LevelBtns = Enumerable.Range(0, 20).Select(i => Btn("Level" + (i + 1), canvas, () => selection.SelectLevel(i), x: i)).ToArray();
        selection.LevelRing = Obj("LevelRing", canvas);
        selection.LoadingBg = Obj("LoadingBg", canvas, active: false);
        Btn("Back", canvas, selection.BackToMain);
        selection.ControlsMenu = Obj("ControlsMenu", canvas, active: false);
        Transform menu = selection.ControlsMenu.transform;
        selection.ControlBtns = Enumerable.Range(0, 3).Select(i => Btn("Control" + (i + 1), menu, () => selection.ControlIndex(i), i, -5)).ToArray();
        selection.ControlRing = Obj("ControlRing", menu);
        Btn("Next", menu, selection.NextToGp);
        Btn("BackToLevels", menu, selection.BackTolevels);
    }

    static void VehicleSelection()
    {
        Transform canvas = Obj("Canvas").transform;
        VehicleSelection selection = Obj("VehicleSelection").AddComponent<VehicleSelection>();
        selection.LoadingBg = Obj("LoadingBg", canvas, active: false);
        foreach (int i in Enumerable.Range(0, 3))
            Btn("Bus" + (i + 1), canvas, () => selection.SelectVehicle(i));
    }

    static void GamePlay()
    {
        Transform canvas = Obj("Canvas").transform;
        GameManager manager = Obj("GameManager").AddComponent<GameManager>();
        // Builds a hidden panel whose buttons each report their own name to
        // GameManager.OnButtonClick; the buttons themselves stay active, so they become tappable
        // once the panel is shown.
        GameObject Panel(string name, params string[] buttons)
        {
            GameObject panel = Obj(name, canvas, active: false);
            foreach (string button in buttons)
                Btn(button, panel.transform, () => manager.OnButtonClick(button));
            return panel;
        }
        Text Label(string name, GameObject panel) => Obj(name, panel.transform).AddComponent<Text>();
        manager.ObjectiveBg = Panel("ObjectiveBg", "OkObj");
        manager.ObjText = Label("ObjText", manager.ObjectiveBg);
        manager.ObjStr = new[] { "Take a ticket at the barrier, then park the bus in its spot." };
        manager.LevelPausedBg = Panel("LevelPausedBg", "Resume", "Restart", "MainMenu");
        manager.LevelCompletedBg = Panel("LevelCompletedBg", "Next", "Restart", "MainMenu");
        manager.CoinsText = Label("CoinsText", manager.LevelCompletedBg);
        manager.LevelFailedBg = Panel("LevelFailedBg", "Restart", "MainMenu");
        Btn("Revive", manager.LevelFailedBg.transform, manager.revive);
        manager.Adpanel = Panel("Adpanel");
        manager.AdPanelText = Label("AdPanelText", manager.Adpanel);
        manager.LoadingBg = Panel("LoadingBg");
        // Controls starts active; Host.Drive stops steering once it is hidden, and every level's
        // barrier gets this same object.
        GameObject controls = Obj("Controls", canvas);
        Btn("Pause", controls.transform, () => manager.OnButtonClick("Pause"));
        GameObject fade = Panel("FadeImg"), turnAround = Panel("TurnAroundText");
        Image fill = Obj("FillImg", Obj("Fill", canvas).transform).AddComponent<Image>();

        // The bus is the only object here given a Rigidbody, and Engine's contact check needs one
        // in each pair, so triggers and parked cars can only touch the bus.
        GameObject bus = Collider("PlayerCar", null, 0, 0, 1, false);
        bus.tag = "Player";
        bus.AddComponent<Rigidbody>();
        manager.PlayerCar = bus;
        manager.AllCars = new[] { bus };
        manager.BusRenderer = bus.AddComponent<Renderer>();
        manager.BusMat = new[] { "Bus1", "Bus2", "Bus3" }.Select(name => new Material { name = name }).ToArray();
        Obj("All Audio Sources", bus.transform);
        // Set while the bus is still at the origin, so the door keeps a local offset of (-1.5, 0,
        // 1) and sits at (8.5, 0, -9) after the move below.
        Obj("CarDoor", bus.transform, -1.5f, 1);
        HitCaution caution = bus.AddComponent<HitCaution>();
        caution.CautionImg = Panel("CautionImg");
        caution.HealthImg = Obj("HealthImg", canvas);
        caution.HealthImg.AddComponent<Image>();
        caution.PlayerHealth = 100;
        caution.DmgRate = 25;
        caution.SmokeFire = new[] { Obj("Smoke", bus.transform), Obj("Fire", bus.transform) };
        bus.transform.position = new Vector3(10, 0, -10);

        manager.Levels = new GameObject[20];
        manager.IdleGroupIndex = new int[20];
        for (int i = 0; i < 20; i++)
        {
            Transform level = Obj("Level" + (i + 1)).transform;
            Obj("PlayerPos", level);
            // With the bus's radius of 1, this trigger fires once the bus is within 3 units of (0,
            // 0, 20), that is past z = 17 on the lane.
            BarrierTrigger barrier = Collider("BarrierTrigger", level, 0, 20, 2, true).AddComponent<BarrierTrigger>();
            barrier.ParkingMan = Obj("ParkingMan", level, -4, 20);
            barrier.ParkingMan.AddComponent<NavMeshAgent>();
            barrier.ParkingMan.AddComponent<Animator>();
            barrier.barrier = Obj("Barrier", level, 0, 21);
            barrier.barrier.AddComponent<Animator>().enabled = false;
            barrier.Controls = controls;
            barrier.FadeImg = fade;
            Collider("Checkpoint", level, 0, 40, 2, true).AddComponent<Checkpoint>();
            // Radius 6 plus the bus's 1 means the spot is entered within 7 units of z = 60, from z
            // = 53 on the lane.
            ParkingSpotTrigger spot = Collider("ParkingSpot", level, 0, 60, 6, true).AddComponent<ParkingSpotTrigger>();
            spot.MinDist = 1;
            spot.FillImg = fill;
            spot.TurnAroundText = turnAround;
            manager.Levels[i] = level.gameObject;
            // Level1 gets 0, Level2 gets 1, and so on alternating; group 0 is the one whose car
            // sits at x = -4.
            manager.IdleGroupIndex[i] = i % 2;
        }
        // Both groups start hidden; their solid cars sit 4 units off the lane, more than the 2
        // units of radii a touch needs, so a straight drive along x = 0 hits neither.
        manager.IdleCarGroup = new[] { -4f, 4f }.Select((x, i) =>
        {
            GameObject group = Obj("IdleCarGroup" + (i + 1), active: false);
            Collider("ParkedCar", group.transform, x, 10, 1, false);
            return group;
        }).ToArray();
        Obj("Timer").AddComponent<Timer>().totalTimeSec = 120;
        Obj("CoinsManager").AddComponent<CoinsManager>();
    }
}
