// Stands in for the Unity engine: its AI, SceneManagement and UI modules.
using System;

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        Vector3 destination;
        bool hasPath;

        public bool pathPending { get; private set; }

        // Reads 0 until a path is found.
        public float remainingDistance => hasPath ? Vector3.Distance(transform.position, destination) : 0;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return pathPending = true;
        }

        // Finds the path on the agent's next step, then walks straight to the destination.
        internal void Move()
        {
            if (pathPending)
            {
                pathPending = false;
                hasPath = true;
            }
            else if (hasPath)
                transform.position = Vector3.MoveTowards(transform.position, destination, speed * Time.deltaTime);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.Active, name = Engine.Scenes[Engine.Active].name };
        public static void LoadScene(int sceneBuildIndex) => Engine.Pending = sceneBuildIndex;
        /// <summary>
        /// An unknown name gives index -1, which leaves no load pending, silently; Unity logs an
        /// error instead.
        /// </summary>
        public static void LoadScene(string sceneName) => LoadScene(Array.FindIndex(Engine.Scenes, scene => scene.name == sceneName));
        /// <summary>
        /// Returns nothing here; Unity's returns an AsyncOperation.
        /// </summary>
        public static void LoadSceneAsync(string sceneName) => LoadScene(sceneName);
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public Action onClick;
    }
}
