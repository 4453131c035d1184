// Stand-in for the game engine: animation, particles, audio, rendering state and cameras. Nothing is
// drawn or heard; each keeps the state the scripts set and read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal string m_name;
        public float normalizedTime { get; internal set; }
        public bool IsName(string name) { return m_name == name; }
    }

    /// <summary>Keeps its parameters; the host plays a state by name and its normalized time grows a unit a second.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> m_bools = new Dictionary<string, bool>();
        readonly Dictionary<string, int> m_ints = new Dictionary<string, int>();
        AnimatorStateInfo m_state;

        public void SetBool(string name, bool value) { m_bools[name] = value; }
        public bool GetBool(string name) { bool v; return m_bools.TryGetValue(name, out v) && v; }
        /// <summary>
        /// A trigger is stored as a bool that stays true until SetBool clears it, whereas Unity
        /// resets a trigger on its own once a transition uses it.
        /// </summary>
        public void SetTrigger(string name) { m_bools[name] = true; }
        public void SetInteger(string name, int value) { m_ints[name] = value; }
        public int GetInteger(string name) { int v; return m_ints.TryGetValue(name, out v) ? v : 0; }
        /// <summary>
        /// This always gives false, while Unity reports whether the layer is blending between
        /// states; the layer index is ignored here.
        /// </summary>
        public bool IsInTransition(int layerIndex) { return false; }
        /// <summary>
        /// Every layer index returns the one state set by Play, whereas Unity keeps a separate
        /// state per layer.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return m_state; }
        public void Play(string stateName) { m_state = new AnimatorStateInfo { m_name = stateName }; }

        internal override void EngineTick(float deltaTime)
        {
            if (enabled) m_state.normalizedTime += deltaTime;
        }
    }

    /// <summary>
    /// Particles are not simulated: a system plays until stopped, or for its duration when not
    /// looping; the host sets particleCount and sends OnParticleCollision itself.
    /// </summary>
    public class ParticleSystem : Component
    {
        public bool loop;
        public float duration = 1f;
        public int particleCount { get; set; }
        public float startSize = 1f;
        public float startLifetime = 1f;
        public float startSpeed = 1f;
        public Color startColor = Color.white;
        float m_playedFor;

        public bool isPlaying { get; private set; }
        public bool isStopped { get { return !isPlaying; } }
        public void Play() { if (!isPlaying) m_playedFor = 0; isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Clear() { particleCount = 0; }

        internal override void EngineTick(float deltaTime)
        {
            m_playedFor += deltaTime;
            if (isPlaying && !loop && m_playedFor >= duration) isPlaying = false;
        }
    }

    public class AudioSource : Behaviour
    {
        float m_volume = 1f;
        public float volume { get { return m_volume; } set { m_volume = Mathf.Clamp01(value); } }
        public bool isPlaying { get; private set; }
        /// <summary>
        /// No clip is involved, so isPlaying stays true until Stop, whereas in Unity it turns false
        /// by itself when a non-looping clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Light : Behaviour { }

    public class Material
    {
        public Color color = Color.white;
        public Vector2 mainTextureOffset;
        public Vector2 mainTextureScale = new Vector2(1, 1);
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] materials = { new Material() };
        public Material material { get { return materials[0]; } set { materials[0] = value; } }
    }

    public class LineRenderer : Renderer
    {
        /// <summary>
        /// Only two positions are ever held, with no positionCount, so an index above 1 throws
        /// here.
        /// </summary>
        readonly Vector3[] m_positions = new Vector3[2];
        public void SetPosition(int index, Vector3 position) { m_positions[index] = position; }
        public Vector3 GetPosition(int index) { return m_positions[index]; }
    }

    public class TextMesh : Component
    {
        public string text = string.Empty;
        public float characterSize = 1f;
    }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public int width { get; private set; }
        public int height { get; private set; }
    }

    /// <summary>A blank placeholder: only its size and texture are kept.</summary>
    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect };
        }
    }

    public static class Screen
    {
        public static int width = 800;
        public static int height = 480;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        /// <summary>The enabled camera on the object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                // The Camera component is returned without checking its enabled flag, whereas
                // Unity's Camera.main returns only an enabled camera.
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }

        /// <summary>Set by the engine only while it renders; scripts run outside that, so it is null.</summary>
        public static Camera current { get { return null; } }

        public Ray ScreenPointToRay(Vector3 pos)
        {
            float t = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            float nx = (pos.x / Screen.width) * 2 - 1, ny = (pos.y / Screen.height) * 2 - 1;
            Vector3 dir = new Vector3(nx * t * Screen.width / Screen.height, ny * t, 1);
            return new Ray(transform.position, transform.rotation * dir);
        }
    }

    public static class Gizmos
    {
        /// <summary>
        /// The empty body draws nothing, whereas Unity draws the sphere in the scene view.
        /// </summary>
        public static void DrawSphere(Vector3 center, float radius) { }
    }

    public class CanvasGroup : Component
    {
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }

    /// <summary>UI is a screen-space overlay: a RectTransform's world position is its screen position.</summary>
    public static class RectTransformUtility
    {
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            Vector2 local;
            ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out local);
            return rect.rect.Contains(local);
        }

        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            Vector3 s = rect.lossyScale, p = rect.position;
            localPoint = new Vector2((screenPoint.x - p.x) / (s.x == 0 ? 1 : s.x), (screenPoint.y - p.y) / (s.y == 0 ? 1 : s.y));
            return true;
        }
    }
}
