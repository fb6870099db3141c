// A plain stand-in for the Unity engine, which cannot be had here. It holds only the members that
// src/ and example/ call, and does what Unity does for them: objects and components, scene loads
// with Awake, frames with Start and Update, coroutines, animation events and clicks.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        /// <summary>The objects active in the hierarchy and their components, in scene order.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object =>
            GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.Prepend<Object>(g)).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new();
        internal readonly List<Component> components = new();
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            // Every object's transform is a RectTransform, so GetComponent<RectTransform> finds it.
            transform = AddComponent<RectTransform>();
            scene.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        Transform parentTransform;
        readonly List<Transform> children = new();

        public Transform parent
        {
            get => parentTransform;
            set { parentTransform = value; value.children.Add(this); }
        }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;
        public Rect rect => new Rect { size = sizeDelta };
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        List<(IEnumerator routine, float wait)> coroutines = new();

        /// <summary>Runs the routine up to its first yield at once.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) coroutines.Add((routine, (routine.Current as WaitForSeconds)?.seconds ?? 0));
        }

        internal void RunCoroutines(float deltaTime)
        {
            var running = coroutines;
            coroutines = new();
            foreach (var (routine, wait) in running)
            {
                if (wait - deltaTime > 0) coroutines.Add((routine, wait - deltaTime));
                else StartCoroutine(routine);
            }
        }

        /// <summary>Calls a method of this behaviour by name, private or not, as Unity's messages do.</summary>
        internal void Send(string method) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Animator : Component
    {
        public string state;
        /// <summary>The method that each state's animation event calls, set by the scene.</summary>
        public readonly Dictionary<string, string> events = new();
        string pending;

        public void Play(string stateName) => state = pending = stateName;

        internal void FireEvent()
        {
            var played = pending;
            pending = null;
            if (played != null && events.TryGetValue(played, out var method))
                foreach (var behaviour in gameObject.components.OfType<MonoBehaviour>()) behaviour.Send(method);
        }
    }

    public static class PlayerLoop
    {
        /// <summary>One frame: the animation events of the last frame, Start, Update, then coroutines.</summary>
        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            var active = Object.FindObjectsOfType<Component>();
            foreach (var animator in active.OfType<Animator>()) animator.FireEvent();
            var behaviours = active.OfType<MonoBehaviour>().ToList();
            foreach (var behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Send("Start");
            }
            foreach (var behaviour in behaviours) behaviour.Send("Update");
            foreach (var behaviour in behaviours) behaviour.RunCoroutines(deltaTime);
        }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) => (this.x, this.y) = (x, y);
    }

    public struct Rect
    {
        public Vector2 size;
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public static class Random
    {
        static readonly System.Random random = new();
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
        // A double just below 1 rounds to 1f, so both ends can come up.
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
    }

    public static class Mathf
    {
        public static int FloorToInt(float f) => (int)System.Math.Floor(f);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void LogError(object message) => System.Console.Error.WriteLine(message);
    }

    public class HeaderAttribute : System.Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class HideInInspectorAttribute : System.Attribute { }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Sprite sprite;
        // Placeholder art has no pixel size.
        public void SetNativeSize() { }
    }

    public class Button : Component
    {
        public bool interactable = true;
        public readonly ButtonClickedEvent onClick = new();

        public class ButtonClickedEvent
        {
            internal readonly List<System.Action> listeners = new();
            public void AddListener(System.Action call) => listeners.Add(call);
        }

        /// <summary>
        /// The player's click: it calls the listeners only while the button is interactable and
        /// active in the hierarchy, and says whether it did. A listener that throws is logged.
        /// </summary>
        public bool Click()
        {
            if (!interactable || !gameObject.activeInHierarchy) return false;
            foreach (var call in onClick.listeners.ToList())
            {
                try { call(); }
                catch (System.Exception e) { Debug.LogError(e); }
            }
            return true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        /// <summary>The build method of each scene, by build index, set by the host.</summary>
        public static System.Action[] scenesInBuild;
        static Scene activeScene;

        public static Scene GetActiveScene() => activeScene;

        /// <summary>
        /// Drops the objects of the scene before, with their coroutines and pending animation
        /// events, builds the scene, then calls Awake on every behaviour.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            GameObject.scene.Clear();
            activeScene = new Scene { buildIndex = sceneBuildIndex };
            scenesInBuild[sceneBuildIndex]();
            foreach (var behaviour in GameObject.scene.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList()) behaviour.Send("Awake");
        }
    }
}
