// Stands in for the Unity engine: math, time, prefs, sound, the application, yields and physics parts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 forward => new Vector3(0, 0, 1);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 way = target - current;
            return way.magnitude <= maxDistanceDelta ? target : current + way * (maxDistanceDelta / way.magnitude);
        }

        public static float Angle(Vector3 from, Vector3 to)
        {
            float lengths = from.magnitude * to.magnitude;
            if (lengths < 1e-15f)
                return 0;
            float cos = (from.x * to.x + from.y * to.y + from.z * to.z) / lengths;
            return (float)(Math.Acos(Math.Clamp(cos, -1, 1)) * 180 / Math.PI);
        }

        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    // Only turns about the vertical axis.
    public struct Quaternion
    {
        internal float yaw;

        public static Quaternion Euler(float x, float y, float z) => new Quaternion { yaw = y };

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            double angle = rotation.yaw * Math.PI / 180;
            float cos = (float)Math.Cos(angle), sin = (float)Math.Sin(angle);
            return new Vector3(point.x * cos + point.z * sin, point.y, point.z * cos - point.x * sin);
        }
    }

    public static class Mathf
    {
        public static int RoundToInt(float f) => (int)Math.Round(f);
    }

    public static class Time
    {
        /// <summary>
        /// deltaTime is set by Engine.Step to a fixed 0.02 × timeScale, unlike Unity, which
        /// measures each frame.
        /// </summary>
        public static float timeScale = 1, deltaTime;
    }

    public static class PlayerPrefs
    {
        public static SortedDictionary<string, int> Saved = new SortedDictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => Saved.TryGetValue(key, out int value) ? value : defaultValue;
        /// <summary>
        /// Only ints are stored, in memory; Unity's PlayerPrefs also keeps floats and strings and
        /// saves them to disk.
        /// </summary>
        public static void SetInt(string key, int value) => Saved[key] = value;
        public static bool HasKey(string key) => Saved.ContainsKey(key);
        public static void DeleteAll() => Saved.Clear();
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;

        // Sound is not played here, only named.
        public void Play() => Debug.Log("[audio] " + clip.name);
        public void PlayOneShot(AudioClip clip) => Debug.Log("[audio] " + clip.name);
    }

    public static class Application
    {
        public static void OpenURL(string url) => Debug.Log("[url] " + url);
        public static void Quit() => Engine.HasQuit = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public class WaitForSeconds : CustomYieldInstruction
    {
        float end;
        public WaitForSeconds(float seconds) { end = Engine.Now + seconds; }
        public override bool keepWaiting => Engine.Now < end;
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        float end;
        public WaitForSecondsRealtime(float seconds) { end = Engine.RealNow + seconds; }
        public override bool keepWaiting => Engine.RealNow < end;
    }

    public class WaitUntil : CustomYieldInstruction
    {
        Func<bool> done;
        public WaitUntil(Func<bool> predicate) { done = predicate; }
        public override bool keepWaiting => !done();
    }

    /// <summary>
    /// Has a radius here, treated as a sphere by Engine; Unity's Collider base class has no radius,
    /// its shape coming from a subclass.
    /// </summary>
    public class Collider : Component
    {
        public bool isTrigger;
        public float radius = 0.5f;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// Does nothing here; Unity sets the named animator parameter.
        /// </summary>
        public void SetBool(string name, bool value)
        {
        }
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class Material : Object
    {
    }
}
