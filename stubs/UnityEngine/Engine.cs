// Stands in for the Unity engine: the player loop. It holds the scenes in build order, loads them,
// and steps one frame at a time, calling the scripts by name as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        public static List<GameObject> Objects = new List<GameObject>();
        public static bool HasQuit;
        internal static (string name, Action build)[] Scenes;
        internal static int Active, Pending = -1;
        internal static float Now, RealNow;
        internal static List<(MonoBehaviour owner, IEnumerator routine)> Routines = new List<(MonoBehaviour, IEnumerator)>();
        internal static List<(MonoBehaviour owner, string method, float at)> Invokes = new List<(MonoBehaviour, string, float)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        // Starts a run afresh at scene 0: what a run before left is gone.
        public static void Start(params (string name, Action build)[] scenes)
        {
            foreach (GameObject gameObject in Objects.ToList())
                Object.Destroy(gameObject);
            PlayerPrefs.DeleteAll();
            Time.timeScale = 1;
            Now = RealNow = 0;
            AudioListener.pause = HasQuit = false;
            Scenes = scenes;
            Pending = 0;
            Step();
        }

        public static void Step()
        {
            if (Pending >= 0)
                Load();
            Time.deltaTime = FrameTime * Time.timeScale;
            Now += Time.deltaTime;
            RealNow += FrameTime;
            // Awake runs only inside Step here, so a script added during a frame wakes on the next
            // one; Unity calls Awake at once when an active object is created.
            foreach (MonoBehaviour script in Scripts())
                if (script.isActiveAndEnabled && !script.awoken && (script.awoken = true))
                    Call(script, "Awake");
            foreach (MonoBehaviour script in Scripts())
                if (script.isActiveAndEnabled && !script.started && (script.started = true))
                    Call(script, "Start");
            foreach (MonoBehaviour script in Scripts())
                if (script.isActiveAndEnabled && script.started)
                    Call(script, "Update");
            foreach (var invoke in Invokes.Where(invoke => invoke.at <= Now).ToList())
                if (Invokes.Remove(invoke) && invoke.owner != null)
                    Call(invoke.owner, invoke.method);
            foreach (var running in Routines.ToList())
                if (running.owner == null)
                    Routines.Remove(running);
                else if (!(running.routine.Current is CustomYieldInstruction wait && wait.keepWaiting))
                    Resume(running);
            // Contacts are checked once per frame after Update and coroutines here; Unity runs
            // physics and trigger messages in its fixed-step loop before Update.
            Physics();
        }

        internal static void Resume((MonoBehaviour owner, IEnumerator routine) running)
        {
            if (!running.routine.MoveNext())
                Routines.Remove(running);
        }

        static void Load()
        {
            foreach (GameObject gameObject in Objects.Where(o => o.transform.parent == null && !o.kept).ToList())
                Object.Destroy(gameObject);
            touching.Clear();
            Active = Pending;
            Pending = -1;
            Scenes[Active].build();
        }

        static IEnumerable<MonoBehaviour> Scripts() => Objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>().ToList());

        // Agents walk; then colliders closer than their radii added touch, where one has a Rigidbody.
        static void Physics()
        {
            foreach (NavMeshAgent agent in Objects.SelectMany(o => o.components.OfType<NavMeshAgent>()).Where(a => a.isActiveAndEnabled).ToList())
                agent.Move();
            var colliders = Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // Solid colliders never stop each other here, they only get OnCollisionEnter;
                    // Unity's physics also keeps the bodies apart.
                    if ((a.GetComponent<Rigidbody>() != null || b.GetComponent<Rigidbody>() != null)
                        && Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius)
                        now.Add((a, b));
                }
            foreach (var (a, b) in now)
            {
                bool before = touching.Contains((a, b));
                if (a.isTrigger || b.isTrigger)
                    Contact(a, b, before ? "OnTriggerStay" : "OnTriggerEnter");
                else if (!before)
                {
                    Send(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
                    Send(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
                }
            }
            foreach (var (a, b) in touching.Except(now).ToList())
                if (a.isTrigger || b.isTrigger)
                    Contact(a, b, "OnTriggerExit");
            touching = now;
        }

        static void Contact(Collider a, Collider b, string message)
        {
            Send(a.gameObject, message, b);
            Send(b.gameObject, message, a);
        }

        static void Send(GameObject gameObject, string message, object argument)
        {
            foreach (MonoBehaviour script in gameObject.components.OfType<MonoBehaviour>().ToList())
                Call(script, message, argument);
        }

        // Calls a script's message by name, private ones too; an exception is logged and the frame goes on.
        static void Call(MonoBehaviour script, string name, object argument = null)
        {
            MethodInfo method = script.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(script, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
            }
        }
    }
}
