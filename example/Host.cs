/*
 * Drives a game run from outside: after Start, game time passes only inside Start, Click, Drive
 * and Wait, which call Engine.Step frame by frame. Taps and steering look objects up by name in
 * Engine.Objects on every call, so after a scene load they reach the new scene's objects. Show
 * reads those same objects and the saved prefs into a text report, walking each root's active
 * subtree depth first.
 */
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the host's part: starts the engine on the scenes and stands in for a player's taps and steering.
/// </summary>
public static class Host
{
    /// <summary>
    /// Units per second of frame time: each step moves the bus 10 × 0.02 = 0.2 units, so the 20
    /// units from start to barrier take 100 steps.
    /// </summary>
    const float BusSpeed = 10;

    public static void Start() => Engine.Start(Scenes.All);

    // The object of that name, an active one first.
    public static GameObject Find(string name) => Engine.Objects.Where(o => o.name == name).OrderBy(o => !o.activeInHierarchy).FirstOrDefault();

    // A tap on the active, interactable button of that name; a tap takes 0.1 s.
    public static void Click(string name)
    {
        // Skipping inactive and locked buttons means that of several buttons named Restart, only
        // the one on the visible panel is tapped.
        Button button = Engine.Objects.Where(o => o.name == name && o.activeInHierarchy).Select(o => o.GetComponent<Button>())
            .FirstOrDefault(b => b != null && b.enabled && b.interactable);
        if (button == null)
        {
            Console.WriteLine("no button " + name + " to tap here");
            return;
        }
        button.onClick();
        // Five steps of 0.02 s; a scene load the tap asked for happens at the start of the first.
        Wait(0.1f);
    }

    // Drives the bus straight to (x, 0, z) until it arrives, is held, loses its controls, time slows, or 60 s pass.
    public static void Drive(float x, float z)
    {
        GameObject bus = Find("PlayerCar"), controls = Find("Controls");
        if (bus == null)
        {
            Console.WriteLine("no bus here");
            return;
        }
        Vector3 target = new Vector3(x, 0, z);
        for (int frame = 0; frame < 60 / Engine.FrameTime && !Engine.HasQuit; frame++)
        {
            Vector3 way = target - bus.transform.position;
            // Checked before each move, so the bus stops the frame after the game makes its body
            // kinematic, hides Controls or lowers Time.timeScale.
            if (way.magnitude < 0.001f || bus.GetComponent<Rigidbody>().isKinematic || !controls.activeInHierarchy || Time.timeScale < 1)
                break;
            // Atan2(x, z) measures yaw from +z toward +x: heading from (0, 0, 0) to (10, 0, 10)
            // gives 45°.
            bus.transform.rotation = Quaternion.Euler(0, (float)(Math.Atan2(way.x, way.z) * 180 / Math.PI), 0);
            bus.transform.position = Vector3.MoveTowards(bus.transform.position, target, BusSpeed * Engine.FrameTime);
            Engine.Step();
        }
        Console.WriteLine("bus at " + bus.transform.position);
    }

    public static void Wait(float seconds)
    {
        // Counts whole frames of real time: a 1 s wait is 50 steps, while game time advances 50 ×
        // deltaTime, which is nothing when the time scale is 0.
        for (int frame = 0; frame < Math.Round(seconds / Engine.FrameTime) && !Engine.HasQuit; frame++)
            Engine.Step();
    }

    public static string Show()
    {
        var text = new StringBuilder($"scene {SceneManager.GetActiveScene().name}, time scale {Time.timeScale}, sound {(AudioListener.pause ? "paused" : "on")}\n");
        text.AppendLine("prefs " + string.Join(" ", PlayerPrefs.Saved.Select(pref => pref.Key + "=" + pref.Value)));
        foreach (GameObject root in Engine.Objects.Where(o => o.transform.parent == null))
            Tree(text, root, "");
        return text.ToString();
    }

    static void Tree(StringBuilder text, GameObject gameObject, string indent)
    {
        if (!gameObject.activeSelf)
            return;
        text.Append(indent + gameObject.name);
        if (gameObject.GetComponent<Text>() is Text label)
            text.Append(" \"" + label.text + "\"");
        if (gameObject.GetComponent<Image>() is Image image)
            text.Append(" fill " + image.fillAmount.ToString("0.##"));
        if (gameObject.GetComponent<Button>() is Button button && !button.interactable)
            text.Append(" (locked)");
        if (gameObject.GetComponent<Renderer>() is Renderer renderer)
            text.Append(" material " + renderer.material?.name);
        if (gameObject.tag == "Player")
            text.Append(" at " + gameObject.transform.position);
        text.AppendLine();
        foreach (Transform child in gameObject.transform)
            Tree(text, child.gameObject, indent + "  ");
    }
}
