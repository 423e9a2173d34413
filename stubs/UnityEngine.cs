// Stand-in for the Unity engine: only the members the game's scripts call, plus Engine, the frame
// loop that the player (example/) drives. It is not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator *(Vector2 v, float f) => new Vector2(v.x * f, v.y * f);
    }

    public struct Quaternion
    {
        /// <summary>
        /// Gives the all-zero quaternion in this stub, unlike Unity, whose identity is (0, 0, 0,
        /// 1).
        /// </summary>
        public static Quaternion identity => new Quaternion();
    }

    public class Object
    {
        /// <summary>
        /// The rotation argument is ignored in this stub, unlike Unity, which applies it to the
        /// copy.
        /// </summary>
        public static T Instantiate<T>(T original, Vector2 position, Quaternion rotation) where T : Object
        {
            var copy = (original as GameObject).Copy();
            copy.transform.position = position;
            Engine.objects.Add(copy);
            return copy as T;
        }

        // Gone at the end of the frame.
        public static void Destroy(GameObject obj) => Engine.doomed.Add(obj);
    }

    public class GameObject : Object
    {
        public string name, tag;
        public bool activeSelf = true;
        readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            // Every new object gets a RectTransform here, unlike Unity, where a new GameObject
            // gets a plain Transform.
            AddComponent<RectTransform>();
        }

        public Transform transform => GetComponent<Transform>();
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        internal IEnumerable<MonoBehaviour> behaviours => components.OfType<MonoBehaviour>();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        internal GameObject Copy()
        {
            var copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            copy.components.Clear();
            copy.components.AddRange(components.Select(c => c.CopyTo(copy)));
            return copy;
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name);
        /// <summary>
        /// A tag that was never defined gives an empty array in this stub, unlike Unity, which
        /// throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.activeSelf && o.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        internal Component CopyTo(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            if (copy is MonoBehaviour behaviour) behaviour.started = false;
            return copy;
        }
    }

    public class Transform : Component
    {
        public Vector2 position;
        public Transform parent;
        public void Translate(Vector2 translation) => position = new Vector2(position.x + translation.x, position.y + translation.y);
        /// <summary>
        /// Only the reference is stored, so a child's position does not follow its parent here,
        /// unlike Unity.
        /// </summary>
        public void SetParent(Transform parent) => this.parent = parent;
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        /// <summary>
        /// Returns nothing, unlike Unity's StartCoroutine, which returns a Coroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(new Engine.Routine { owner = this, steps = routine });
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static float Range(float a, float b) => a + (float)random.NextDouble() * (b - a);
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at one sixtieth of a second, unlike Unity, where deltaTime is the measured length
        /// of the last frame.
        /// </summary>
        public const float deltaTime = 1f / 60;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class Handheld
    {
        /// <summary>
        /// Only writes a line to standard error, where the tests count it; Unity vibrates the
        /// device.
        /// </summary>
        public static void Vibrate() => Debug.Log("Handheld.Vibrate");
    }

    public static class Application
    {
        /// <summary>
        /// A plain field that nothing reads, so setting it changes no frame rate, unlike Unity.
        /// </summary>
        public static int targetFrameRate;
    }

    // In memory for the life of the process.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static int GetInt(string key) => prefs.TryGetValue(key, out var value) ? (int)value : 0;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static string GetString(string key) => prefs.TryGetValue(key, out var value) ? (string)value : "";
        public static void SetString(string key, string value) => prefs[key] = value;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        // The key pressed in this frame, if any.
        public static KeyCode? down;
        public static bool GetKeyDown(KeyCode key) => down == key;
    }

    // Forwards to the platform that PlayGamesPlatform.Activate() sets.
    public static class Social
    {
        public static ISocialPlatform Active;
        public static ILocalUser localUser => Active.localUser;
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) => Active.ReportProgress(achievementID, progress, callback);
        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
        public static void ShowAchievementsUI() => Active.ShowAchievementsUI();
        public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();
    }

    // The engine's part: scenes, frames, coroutines.
    public static class Engine
    {
        public class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public long wakeFrame;
        }

        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static string sceneName;
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static string pending;
        static bool inFrame;
        static long frame;

        public static void LoadScene(string name)
        {
            pending = name;
            if (!inFrame) EndFrame();
        }

        // One frame: the input, each behaviour's Start (once) and Update, then the coroutines due.
        public static void Frame(Action input)
        {
            inFrame = true;
            frame++;
            input?.Invoke();
            foreach (var behaviour in Behaviours())
            {
                Begin(behaviour);
                Call(behaviour, "Update");
            }
            foreach (var routine in routines.Where(r => r.wakeFrame <= frame).ToList())
            {
                routines.Remove(routine);
                Resume(routine);
            }
            Input.down = null;
            inFrame = false;
            EndFrame();
        }

        internal static void Resume(Routine routine)
        {
            if (!routine.steps.MoveNext()) return;
            var wait = routine.steps.Current as WaitForSeconds;
            routine.wakeFrame = frame + Math.Max(1, (long)Math.Round((wait?.seconds ?? 0) / Time.deltaTime));
            routines.Add(routine);
        }

        static void EndFrame()
        {
            objects.RemoveAll(doomed.Contains);
            routines.RemoveAll(r => doomed.Contains(r.owner.gameObject));
            doomed.Clear();
            if (pending == null) return;
            objects.Clear();
            routines.Clear();
            sceneName = pending;
            pending = null;
            scenes[sceneName]();
            // Start runs at once, so the new scene is shown as its scripts set it up.
            foreach (var behaviour in Behaviours()) Begin(behaviour);
        }

        static List<MonoBehaviour> Behaviours() => objects.Where(o => o.activeSelf).SelectMany(o => o.behaviours).ToList();

        static void Begin(MonoBehaviour behaviour)
        {
            if (behaviour.started) return;
            behaviour.started = true;
            Call(behaviour, "Start");
        }

        static void Call(MonoBehaviour behaviour, string method) =>
            behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    // onDown stands for the pointer-down event trigger the menu's buttons carry; onClick is the click.
    public class Button : Component
    {
        public Action onDown, onClick;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current = new EventSystem();
        public GameObject currentSelectedGameObject;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
    }
}
