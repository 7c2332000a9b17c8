// Stands in for the Unity engine: objects, components and the transform tree.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // Destroys a GameObject with its children and components.
        public static void Destroy(Object obj)
        {
            // Only a GameObject can be destroyed here: a component throws an InvalidCastException,
            // while Unity removes just that component. Destruction is immediate, where Unity waits
            // until the end of the frame.
            GameObject gameObject = (GameObject)obj;
            foreach (Transform child in gameObject.transform.children.ToList())
                Destroy(child.gameObject);
            foreach (Component component in gameObject.components)
                component.destroyed = true;
            Engine.Objects.Remove(gameObject);
            obj.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }

        // A destroyed object counts as null, as in Unity.
        public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool kept;
        public string tag = "Untagged";
        public Transform transform;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only sets the flag; Unity also calls OnEnable or OnDisable on the object's scripts.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this, name = name };
            // Like Unity's serializer, serialized string fields start empty rather than null.
            foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (field.FieldType == typeof(string) && (field.IsPublic || field.IsDefined(typeof(SerializeField))) && field.GetValue(component) == null)
                    field.SetValue(component, "");
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.tag == tag;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool isActiveAndEnabled => this != null && enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine)
        {
            var running = (this, routine);
            Engine.Routines.Add(running);
            Engine.Resume(running);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.Invokes.Add((this, methodName, Engine.Now + time));
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;
        Vector3 localPosition;
        float localYaw;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 oldPosition = position;
                Quaternion oldRotation = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = oldPosition;
                rotation = oldRotation;
            }
        }

        public Vector3 position
        {
            // Only yaw is kept, so parent tilt and scale have no effect, unlike Unity's full
            // transform.
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Euler(0, -parent.rotation.yaw, 0) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => Quaternion.Euler(0, localYaw + (parent == null ? 0 : parent.rotation.yaw), 0);
            set => localYaw = value.yaw - (parent == null ? 0 : parent.rotation.yaw);
        }

        public Vector3 forward => rotation * Vector3.forward;

        public Transform Find(string name) => children.Find(child => child.name == name);

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }
}
