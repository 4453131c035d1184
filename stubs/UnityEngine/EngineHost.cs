// Stand-in for the game engine: the frame loop, script lifecycle, scenes and the host-facing controls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// What the host (the example or a test) uses to drive the stand-in: the scene list, building
    /// objects, and stepping frames. Scripts never call this.
    /// </summary>
    public static class EngineHost
    {
        /// <summary>Seconds one Step covers, before timeScale.</summary>
        public const float FrameTime = 0.02f;

        /// <summary>Exceptions thrown by scripts the engine called; the engine logs them and goes on.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        internal static readonly List<GameObject> Objects = new List<GameObject>();
        static readonly List<KeyValuePair<string, Action>> s_scenes = new List<KeyValuePair<string, Action>>();
        static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> s_destroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> s_methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
        static int s_deferAwake;
        static bool s_inFrame;
        static int? s_pendingScene;

        /// <summary>Destroys every object and clears scenes, time, input, resources and errors.</summary>
        public static void Reset()
        {
            UnloadAll();
            s_scenes.Clear();
            Errors.Clear();
            Time.Reset();
            Input.Reset();
            Resources.ClearCache();
            Application.Reset();
            s_pendingScene = null;
        }

        /// <summary>Adds a scene to the build list: its index is its place in the order of registration.</summary>
        public static void RegisterScene(string name, Action build)
        {
            s_scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        /// <summary>
        /// Runs build, then wakes every object it made, as a scene load does: Awake of each script
        /// runs once everything exists.
        /// </summary>
        public static void Build(Action build)
        {
            s_deferAwake++;
            try { build(); }
            finally { s_deferAwake--; }
            if (s_deferAwake == 0)
            {
                foreach (GameObject go in Objects.ToList()) AwakeTree(go);
            }
        }

        /// <summary>Plays frames: one fixed step (skipped at timeScale 0) and one frame each.</summary>
        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++) StepOnce();
        }

        /// <summary>
        /// One frame here runs Start, one FixedUpdate, physics, Update and component ticks. Unity
        /// also calls LateUpdate after Update and may run FixedUpdate zero or several times per
        /// frame, at its own fixed timestep rather than the frame's delta.
        /// </summary>
        static void StepOnce()
        {
            s_inFrame = true;
            float dt = FrameTime * Time.timeScale;
            foreach (MonoBehaviour mb in LiveBehaviours())
            {
                if (!mb.m_started && mb.m_awoken && mb.isActiveAndEnabled)
                {
                    mb.m_started = true;
                    Call(mb, "Start");
                }
            }
            Time.deltaTime = dt;
            if (dt > 0)
            {
                // FixedUpdate gets the same scaled frame time as Update, so with timeScale 0.5
                // each call covers 0.01 seconds, whereas Unity passes fixedDeltaTime.
                foreach (MonoBehaviour mb in LiveBehaviours()) if (mb.isActiveAndEnabled && mb.m_started) Call(mb, "FixedUpdate");
                Physics.Simulate(dt);
            }
            Time.Advance(dt);
            foreach (MonoBehaviour mb in LiveBehaviours()) if (mb.isActiveAndEnabled && mb.m_started) Call(mb, "Update");
            Input.EndFrame();
            foreach (GameObject go in Objects.ToList())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.m_components.ToList()) c.EngineTick(dt);
            }
            ResumeCoroutines();
            ProcessDestroyQueue();
            s_inFrame = false;
            if (s_pendingScene.HasValue)
            {
                int index = s_pendingScene.Value;
                s_pendingScene = null;
                LoadNow(index);
            }
        }

        static List<MonoBehaviour> LiveBehaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in Objects.ToList()) list.AddRange(go.m_components.OfType<MonoBehaviour>());
            return list;
        }

        internal static void Register(GameObject go) { Objects.Add(go); }

        /// <summary>Wakes the scripts of an object and its children that are active and not yet awake.</summary>
        internal static void AwakeTree(GameObject go)
        {
            if (s_deferAwake > 0 || !go.activeInHierarchy) return;
            foreach (MonoBehaviour mb in go.m_components.OfType<MonoBehaviour>().ToList())
            {
                if (!mb.m_awoken && !mb.m_destroyed && go.activeInHierarchy)
                {
                    // Only Awake is sent. Unity also calls OnEnable right after Awake, and again
                    // whenever the object is reactivated, which this stub never does.
                    mb.m_awoken = true;
                    Call(mb, "Awake");
                }
            }
            foreach (Transform child in go.transform.m_children.ToList()) AwakeTree(child.gameObject);
        }

        /// <summary>Calls a script's own method by name, private ones too; a thrown exception is logged and kept.</summary>
        internal static void Call(MonoBehaviour mb, string method, params object[] args)
        {
            MethodInfo m = FindMethod(mb.GetType(), method);
            if (m == null || mb.m_destroyed) return;
            object[] pass = m.GetParameters().Length == 0 ? null : args;
            try
            {
                object result = m.Invoke(mb, pass);
                if (result is IEnumerator routine) StartCoroutine(mb, routine);
            }
            catch (TargetInvocationException e)
            {
                Errors.Add(e.InnerException);
                Debug.LogError(mb.GetType().Name + "." + method + ": " + e.InnerException);
            }
        }

        static MethodInfo FindMethod(Type type, string name)
        {
            KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
            MethodInfo found;
            if (s_methods.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length <= 1);
                if (found != null) break;
            }
            s_methods[key] = found;
            return found;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { m_owner = owner, m_startFrame = Time.frameCount, m_resumeAt = Time.time };
            co.m_stack.Push(routine);
            Advance(co);
            if (!co.m_done) s_coroutines.Add(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            while (co.m_stack.Count > 0)
            {
                IEnumerator top = co.m_stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Errors.Add(e);
                    Debug.LogError("Coroutine of " + co.m_owner.GetType().Name + ": " + e);
                    co.m_done = true;
                    return;
                }
                if (!more) { co.m_stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { co.m_stack.Push(nested); continue; }
                co.m_resumeAt = y is WaitForSeconds w ? Time.time + w.m_seconds : Time.time;
                co.m_startFrame = Time.frameCount;
                return;
            }
            co.m_done = true;
        }

        static void ResumeCoroutines()
        {
            foreach (Coroutine co in s_coroutines.ToList())
            {
                if (co.m_done) continue;
                if (co.m_owner.m_destroyed || !co.m_owner.gameObject.activeInHierarchy) { co.m_done = true; continue; }
                if (co.m_startFrame < Time.frameCount && Time.time >= co.m_resumeAt - 1e-5f) Advance(co);
            }
            s_coroutines.RemoveAll(c => c.m_done);
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            s_destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        static void ProcessDestroyQueue()
        {
            List<KeyValuePair<Object, float>> due = s_destroyQueue.Where(p => p.Value <= Time.time + 1e-5f).ToList();
            s_destroyQueue.RemoveAll(p => p.Value <= Time.time + 1e-5f);
            foreach (KeyValuePair<Object, float> p in due) DestroyNow(p.Key);
        }

        /// <summary>
        /// The object is removed without sending OnDestroy or OnDisable, both of which Unity calls
        /// on every script of a destroyed object.
        /// </summary>
        static void DestroyNow(Object obj)
        {
            if (obj.m_destroyed) return;
            if (obj is Component c && !(c is Transform))
            {
                c.m_destroyed = true;
                c.gameObject.m_components.Remove(c);
                return;
            }
            GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
            go.transform.Detach();
            MarkDestroyed(go);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.m_destroyed = true;
            Objects.Remove(go);
            foreach (Component c in go.m_components) c.m_destroyed = true;
            foreach (Transform child in go.transform.m_children) MarkDestroyed(child.gameObject);
        }

        static void UnloadAll()
        {
            foreach (GameObject go in Objects.ToList()) MarkDestroyed(go);
            Objects.Clear();
            s_coroutines.Clear();
            s_destroyQueue.Clear();
            Physics.Clear();
        }

        internal static void LoadScene(int index)
        {
            if (index < 0 || index >= s_scenes.Count) throw new ArgumentException("Scene " + index + " is not in the scene list");
            if (s_inFrame) s_pendingScene = index; else LoadNow(index);
        }

        internal static void LoadScene(string name)
        {
            int index = s_scenes.FindIndex(s => s.Key == name);
            if (index < 0) throw new ArgumentException("Scene '" + name + "' is not in the scene list");
            LoadScene(index);
        }

        static void LoadNow(int index)
        {
            UnloadAll();
            Application.loadedLevel = index;
            Application.loadedLevelName = s_scenes[index].Key;
            Time.timeSinceLevelLoad = 0;
            Build(s_scenes[index].Value);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; private set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static float timeScale = 1f;
        public static int frameCount { get; private set; }

        internal static void Advance(float dt) { time += dt; timeSinceLevelLoad += dt; frameCount++; }

        internal static void Reset() { deltaTime = 0; time = 0; timeSinceLevelLoad = 0; timeScale = 1; frameCount = 0; }
    }

    public enum RuntimePlatform { WindowsEditor, OSXEditor, LinuxEditor, WindowsPlayer, LinuxPlayer, IPhonePlayer, Android }

    public static class Application
    {
        static readonly string s_defaultPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "standin-persistent");
        /// <summary>
        /// This is a writable field under the system temp folder, whereas in Unity it is a
        /// read-only, platform-chosen path.
        /// </summary>
        public static string persistentDataPath = s_defaultPath;
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static int loadedLevel { get; internal set; } = -1;
        public static string loadedLevelName { get; internal set; } = string.Empty;
        /// <summary>Set by Quit, for the host to read.</summary>
        public static bool quitRequested { get; private set; }

        public static void LoadLevel(int index) { EngineHost.LoadScene(index); }
        public static void LoadLevel(string name) { EngineHost.LoadScene(name); }
        /// <summary>
        /// Only the flag is set and the host keeps running, whereas a Unity player shuts down.
        /// </summary>
        public static void Quit() { quitRequested = true; }

        internal static void Reset()
        {
            persistentDataPath = s_defaultPath;
            platform = RuntimePlatform.LinuxPlayer;
            loadedLevel = -1;
            loadedLevelName = string.Empty;
            quitRequested = false;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine(message); }
    }

    public enum KeyCode { None = 0, Escape = 27, Space = 32 }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary>Touches, keys and axes are what the host sets; nothing is read from a device.</summary>
    public static class Input
    {
        static Touch[] s_touches = new Touch[0];
        static readonly HashSet<KeyCode> s_keys = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_keysDown = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> s_axes = new Dictionary<string, float>();

        public static Touch[] touches { get { return (Touch[])s_touches.Clone(); } }
        public static bool GetKey(KeyCode key) { return s_keys.Contains(key); }
        /// <summary>True during the first frame after the host pressed the key.</summary>
        public static bool GetKeyDown(KeyCode key) { return s_keysDown.Contains(key); }
        public static float GetAxis(string axisName) { float v; return s_axes.TryGetValue(axisName, out v) ? v : 0f; }

        public static void SetTouches(params Touch[] touches) { s_touches = touches; }
        public static void SetKey(KeyCode key, bool down) { if (!down) s_keys.Remove(key); else if (s_keys.Add(key)) s_keysDown.Add(key); }
        public static void SetAxis(string axisName, float value) { s_axes[axisName] = value; }

        internal static void EndFrame() { s_keysDown.Clear(); }
        internal static void Reset() { s_touches = new Touch[0]; s_keys.Clear(); s_keysDown.Clear(); s_axes.Clear(); }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { EngineHost.LoadScene(sceneName); }
        public static void LoadScene(int sceneBuildIndex) { EngineHost.LoadScene(sceneBuildIndex); }
    }
}
