// Stand-in for Unity's engine API (not Unity itself): Time, PlayerPrefs, Debug, SceneManager, and
// the small host side that registers scenes, runs frames and sends the scripts their messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>The host's part: scenes by build index and name, frames, and messages by reflection.</summary>
    public static partial class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static bool building;
        internal static int frame;
        static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int? pendingScene;
        static double fixedTime;

        /// <summary>Every line the game logged, and every exception a message threw, since the last reset.</summary>
        public static readonly List<string> Log = new List<string>();
        public static readonly List<Exception> Exceptions = new List<Exception>();
        public static bool Quiet;

        /// <summary>Every object of the loaded scenes, in the order they were made.</summary>
        public static IReadOnlyList<GameObject> Objects => objects;

        public static void AddScene(int buildIndex, string name, Action build) => scenes[buildIndex] = (name, build);

        /// <summary>Drops every object, saved pref and clock, as a fresh start of the player would.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList()) go.destroyed = true;
            objects.Clear();
            pendingDestroy.Clear();
            pendingScene = null;
            PlayerPrefs.DeleteAll();
            Time.Reset();
            fixedTime = 0;
            Log.Clear();
            Exceptions.Clear();
        }

        /// <summary>Loads the scene at once, as the player does for the first scene.</summary>
        public static void Start(int buildIndex)
        {
            pendingScene = buildIndex;
            EndOfFrame();
        }

        /// <summary>Marks an object built by a scene as a prefab: it is only a source for Instantiate.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.asset = true;
            if (go.transform.parent != null) go.transform.SetParent(null, false);
            Forget(go);
            return go;
        }

        static void Forget(GameObject go)
        {
            objects.Remove(go);
            foreach (Transform child in go.transform) Forget(child.gameObject);
        }

        public static void Frames(int count, float dt = 0.02f)
        {
            for (int i = 0; i < count; i++) Step(dt);
        }

        /// <summary>Runs frames until the condition holds; false if it never did within the limit.</summary>
        public static bool RunUntil(Func<bool> condition, int maxFrames = 5000, float dt = 0.02f)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition()) return true;
                Step(dt);
            }
            return condition();
        }

        /// <summary>One frame: Start, fixed steps with triggers, Update, Invoke and coroutines, animation, LateUpdate, then destroys and scene loads.</summary>
        public static void Step(float dt)
        {
            frame++;
            Time.unscaledDeltaTime = dt;
            Broadcast(null);
            fixedTime += dt * Time.timeScale;
            while (fixedTime >= Time.fixedDeltaTime - 1e-6)
            {
                fixedTime -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Broadcast("FixedUpdate");
                Physics.Step();
            }
            Time.deltaTime = dt * Time.timeScale;
            Time.timeDouble += Time.deltaTime;
            Broadcast("Update");
            foreach (MonoBehaviour mb in Live<MonoBehaviour>(false))
            {
                foreach (var call in mb.invokes.Where(i => i.at <= Time.timeDouble).ToList())
                {
                    mb.invokes.Remove(call);
                    Send(mb, call.method);
                }
                if (!mb.live) continue;
                foreach (Coroutine c in mb.coroutines.ToList())
                {
                    if (c.frame != frame && c.resumeAt <= Time.timeDouble && mb.coroutines.Contains(c)) Step(mb, c);
                }
            }
            foreach (Animator a in Live<Animator>(true)) a.Advance();
            Broadcast("LateUpdate");
            EndOfFrame();
        }

        static void Step(MonoBehaviour mb, Coroutine c)
        {
            try { mb.Step(c); }
            catch (Exception e) { mb.coroutines.Remove(c); Report(e); }
        }

        static IEnumerable<T> Live<T>(bool activeOnly) where T : Behaviour
        {
            foreach (GameObject go in objects.ToList())
            {
                if (go.destroyed || (activeOnly && !go.activeInHierarchy)) continue;
                foreach (T b in go.components.OfType<T>().ToList())
                {
                    if (!b.destroyed && (!activeOnly || b.enabled)) yield return b;
                }
            }
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour mb in Live<MonoBehaviour>(true))
            {
                if (!mb.live) continue;
                if (!mb.started)
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
                if (message != null && mb.live) Send(mb, message);
            }
        }

        static void EndOfFrame()
        {
            foreach (Object o in pendingDestroy.ToList()) DestroyNow(o);
            pendingDestroy.Clear();
            if (pendingScene is int index)
            {
                pendingScene = null;
                foreach (GameObject go in objects.Where(g => g.transform.parent == null && !g.kept).ToList()) DestroyNow(go);
                SceneManager.active = new Scene { buildIndex = index, name = scenes[index].name };
                building = true;
                try { scenes[index].build(); }
                finally { building = false; }
                foreach (GameObject go in objects.ToList()) Refresh(go, false);
            }
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                go.destroyed = true;
                Refresh(go);
                go.transform.parentValue?.children.Remove(go.transform);
                go.transform.parentValue = null;
                MarkDestroyed(go);
            }
            else if (o is Component c)
            {
                c.destroyed = true;
                (c as Behaviour)?.Refresh();
                c.gameObject.components.Remove(c);
            }
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
        }

        internal static void Created(GameObject go) => objects.Add(go);

        internal static void Refresh(GameObject go, bool children = true)
        {
            if (building) return;
            foreach (Behaviour b in go.components.OfType<Behaviour>().ToList()) b.Refresh();
            if (children) foreach (Transform child in go.transform.children.ToList()) Refresh(child.gameObject);
        }

        internal static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == name);
            }
            return methods[(type, name)] = found;
        }

        /// <summary>Calls a message on a behaviour if it has one, as Unity does; an exception is logged and the frame goes on.</summary>
        internal static void Send(Component target, string message, params object[] args)
        {
            MethodInfo m = Find(target.GetType(), message);
            if (m == null) return;
            int count = m.GetParameters().Length;
            try { m.Invoke(target, count == 0 ? null : args.Length >= count ? args.Take(count).ToArray() : new object[] { 0 }); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        static void Report(Exception e)
        {
            Exceptions.Add(e);
            Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        internal static void LoadScene(int buildIndex) => pendingScene = buildIndex;

        internal static int IndexOf(string sceneName) => scenes.First(s => s.Value.name == sceneName).Key;
    }

    public static class Time
    {
        internal static double timeDouble;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        /// <summary>
        /// Fixed at 0.02 with no setter, whereas Unity's Time.fixedDeltaTime can be assigned; every
        /// fixed step in Step uses this value.
        /// </summary>
        public static float fixedDeltaTime => 0.02f;
        public static float fixedUnscaledDeltaTime => 0.02f;
        public static float time => (float)timeDouble;
        public static float timeScale = 1f;

        internal static void Reset()
        {
            timeDouble = 0;
            timeScale = 1f;
            deltaTime = unscaledDeltaTime = 0;
        }
    }

    /// <summary>Kept for the life of the process.</summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// Only ints, held in a dictionary in memory; Unity's PlayerPrefs also stores floats and
        /// strings and saves them to disk so they outlast the process.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Write(message);
        /// <summary>
        /// Written the same way as Log, with no error level attached, unlike Unity, whose console
        /// marks it as an error.
        /// </summary>
        public static void LogError(object message) => Write(message);

        static void Write(object message)
        {
            Host.Log.Add(message?.ToString());
            if (!Host.Quiet) Console.WriteLine(message);
        }
    }

    /// <summary>Assets by name: the host's art is blank, so each load gives a new blank asset of that name.</summary>
    public static class Resources
    {
        /// <summary>
        /// Never returns null: any path gives a new blank object of that name, whereas Unity
        /// returns null when no asset is found at the path.
        /// </summary>
        public static T Load<T>(string path) where T : Object, new() => new T { name = path };
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name;
    }

    public class AsyncOperation { }

    /// <summary>Loads happen at the end of the frame: objects not kept are destroyed, then the registered scene is built.</summary>
    public static class SceneManager
    {
        internal static Scene active;
        public static Scene GetActiveScene() => active;
        public static void LoadScene(int sceneBuildIndex) => Host.LoadScene(sceneBuildIndex);
        /// <summary>
        /// A name with no registered scene makes First throw InvalidOperationException, unlike
        /// Unity, which logs an error and loads nothing.
        /// </summary>
        public static void LoadScene(string sceneName) => Host.LoadScene(Host.IndexOf(sceneName));
        /// <summary>
        /// The returned AsyncOperation has no isDone, progress or allowSceneActivation, unlike
        /// Unity's; the load is queued for the end of the frame, as LoadScene does.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            Host.LoadScene(sceneBuildIndex);
            return new AsyncOperation();
        }
    }
}
