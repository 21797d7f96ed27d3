// A plain stand-in of the Unity engine (UnityEngine), not the engine itself: only the types and
// members that src/, example/ and tests call, doing their work for real so that the scripts run.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute { }

    public class Object
    {
        public string name;

        /// <summary>Copies a GameObject and its children with their components, under parent.</summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var copies = new Dictionary<object, object>();
            var copy = ((GameObject)(Object)original).CopyTree(copies);
            copy.name = original.name + "(Clone)";
            foreach (var pair in copies)
            {
                if (pair.Key is Component component && !(component is Transform))
                {
                    CopySerializedFields(component, (Component)pair.Value, copies);
                }
            }
            copy.transform.SetParent(parent);
            PlayerLoop.Wake(copy);
            return (T)(Object)copy;
        }

        /// <summary>Serialized fields are the public ones and those marked SerializeField. A reference
        /// inside the original points at the matching copy; each event starts with no listeners.</summary>
        private static void CopySerializedFields(Component from, Component to, Dictionary<object, object> copies)
        {
            for (var type = from.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!field.IsPublic && !field.IsDefined(typeof(SerializeField)))
                    {
                        continue;
                    }
                    var value = field.GetValue(from);
                    if (value is UnityEventBase)
                    {
                        value = Activator.CreateInstance(value.GetType());
                    }
                    else if (value != null && copies.TryGetValue(value, out var copy))
                    {
                        value = copy;
                    }
                    field.SetValue(to, value);
                }
            }
        }

        /// <summary>Takes a GameObject and its children out of the scene; their behaviours get no more calls.</summary>
        public static void Destroy(Object obj)
        {
            var gameObject = (GameObject)obj;
            gameObject.transform.Detach();
            foreach (var part in gameObject.Tree())
            {
                part.destroyed = true;
            }
            PlayerLoop.behaviours.RemoveAll(behaviour => behaviour.gameObject.destroyed);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            SceneManager.roots.Add(transform);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
            PlayerLoop.Wake(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                PlayerLoop.behaviours.Add(behaviour);
                PlayerLoop.Wake(this);
            }
            return component;
        }

        internal IEnumerable<GameObject> Tree() =>
            new[] { this }.Concat(transform.children.ToList().SelectMany(child => child.gameObject.Tree()));

        internal GameObject CopyTree(Dictionary<object, object> copies)
        {
            var copy = new GameObject(name) { activeSelf = activeSelf };
            copies[this] = copy;
            copies[transform] = copy.transform;
            foreach (var component in components.Where(component => !(component is Transform)))
            {
                var copied = (Component)Activator.CreateInstance(component.GetType(), true);
                copied.gameObject = copy;
                copy.components.Add(copied);
                if (copied is MonoBehaviour behaviour)
                {
                    PlayerLoop.behaviours.Add(behaviour);
                }
                copies[component] = copied;
            }
            foreach (var child in transform.children.ToList())
            {
                child.gameObject.CopyTree(copies).transform.SetParent(copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }
        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        /// <summary>Appends this as the parent's last child; null makes it a root of the scene.</summary>
        public void SetParent(Transform parent)
        {
            Detach();
            this.parent = parent;
            (parent == null ? SceneManager.roots : parent.children).Add(this);
        }

        internal void Detach() => (parent == null ? SceneManager.roots : parent.children).Remove(this);
    }

    /// <summary>The engine calls Awake, Start and Update by name, private or not.</summary>
    public class MonoBehaviour : Component
    {
        internal bool awake;
        internal bool started;

        internal void Call(string method)
        {
            for (var type = GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                var found = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                if (found != null)
                {
                    found.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
                    return;
                }
            }
        }
    }

    /// <summary>The frame loop: not a Unity type by this name, the stand-in's own.</summary>
    public static class PlayerLoop
    {
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();

        /// <summary>True while an active behaviour has had its Awake and waits for its Start.</summary>
        public static bool StartPending => behaviours.Any(WaitsForStart);

        /// <summary>One frame: Start for those that wait for it, then Update for each started one.</summary>
        public static void RunFrame()
        {
            foreach (var behaviour in behaviours.Where(WaitsForStart).ToList())
            {
                if (behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
            }
            foreach (var behaviour in behaviours.Where(behaviour => behaviour.started).ToList())
            {
                if (behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.Call("Update");
                }
            }
        }

        private static bool WaitsForStart(MonoBehaviour behaviour) =>
            behaviour.awake && !behaviour.started && behaviour.gameObject.activeInHierarchy;

        /// <summary>Awake, once, for each behaviour of the object and its children that is now active in
        /// the hierarchy; while a scene is built, it waits until the whole scene stands.</summary>
        internal static void Wake(GameObject gameObject)
        {
            if (SceneManager.loading || !gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (var behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                if (!behaviour.awake)
                {
                    behaviour.awake = true;
                    behaviour.Call("Awake");
                }
            }
            foreach (var child in gameObject.transform.children.ToList())
            {
                Wake(child.gameObject);
            }
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public class Sprite : Object { }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1024;
        public static int height { get; private set; } = 768;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }
}
