// A plain stand-in for the Unity engine, which is the host of these scripts and is not rebuilt here.
// It holds only what the scripts, the example and the tests call; Host.RunFrame plays Unity's part
// for one frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                foreach (Component component in gameObject.components.ToArray())
                    Destroy(component);
                return;
            }
            Component destroyed = (Component)obj;
            Host.send(destroyed, "OnDestroy");
            Host.live.Remove(destroyed);
            destroyed.gameObject.components.Remove(destroyed);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            Host.live.Add(component);
            Host.fresh.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public T[] GetComponents<T>() { return gameObject.components.OfType<T>().ToArray(); }
    }

    public class MonoBehaviour : Component { }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static int renderedFrameCount { get; internal set; }
    }

    public static class Debug
    {
        public static void LogWarning(object message) { Console.WriteLine(message); }
        public static void LogWarningFormat(string format, params object[] args) { Console.WriteLine(format, args); }
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    public class SerializeField : Attribute { }

    /// <summary>
    /// Not part of Unity's API: the host's frame loop, which Unity runs itself.
    /// </summary>
    public static class Host
    {
        internal static readonly List<Component> live = new List<Component>();
        internal static readonly List<Component> fresh = new List<Component>();

        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.renderedFrameCount++;
            Component[] added = fresh.ToArray();
            fresh.Clear();
            foreach (Component component in added)
                send(component, "Awake");
            foreach (Component component in added)
                send(component, "Start");
            foreach (Component component in live.ToArray())
                send(component, "Update");
        }

        internal static void send(Component component, string message)
        {
            if (!live.Contains(component))
                return;
            BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DoNotWrapExceptions;
            component.GetType().GetMethod(message, flags)?.Invoke(component, null);
        }
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        private Action calls;

        public void AddListener(Action call) { calls += call; }
        public void Invoke() { calls?.Invoke(); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        private static Scene active;

        public static Scene GetActiveScene() { return active; }

        /// <summary>
        /// A single-mode load: every object of the current scene is destroyed.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            foreach (Component component in Host.live.ToArray())
                Object.Destroy(component);
            active = new Scene { name = sceneName };
        }
    }
}

// Empty placeholders, so that the scripts' using lines for these UI namespaces resolve.
namespace UnityEngine.UI
{
    public class Text { }
}

namespace TMPro
{
    public class TextMeshProUGUI { }
}
