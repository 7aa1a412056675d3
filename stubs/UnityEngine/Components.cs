// Stand-in for Unity's built-in components (renderers, camera, audio, animation, colliders, particles).
// There is no renderer, sound or physics here: each keeps the state the game sets and reads, and does nothing else.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] shared = { new Material((Shader)null) };
        bool instanced;
        public bool enabled { get; set; } = true;
        /// <summary>As in Unity, reading material(s) gives this renderer its own copies of the shared materials.</summary>
        public Material material { get { return materials[0]; } set { shared[0] = value; instanced = true; } }
        public Material[] materials
        {
            get
            {
                if (!instanced) { shared = shared.Select(m => m == null ? null : new Material(m)).ToArray(); instanced = true; }
                return (Material[])shared.Clone();
            }
            set { shared = (Material[])value.Clone(); instanced = true; }
        }
        public Material sharedMaterial { get { return shared[0]; } set { shared[0] = value; instanced = false; } }
        public Material[] sharedMaterials { get { return (Material[])shared.Clone(); } set { shared = (Material[])value.Clone(); instanced = false; } }
        public Bounds bounds { get; set; }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer
    {
    }
    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; } = new Mesh();
    }

    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }
    public class Camera : Behaviour
    {
        static readonly List<Camera> cameras = new List<Camera>();
        public Camera() { cameras.Add(this); }
        /// <summary>The enabled camera tagged MainCamera, else the first enabled one (no scene sets tags here).</summary>
        public static Camera main { get { return allCameras.FirstOrDefault(c => c.gameObject.tag == "MainCamera") ?? allCameras.FirstOrDefault(); } }
        public static Camera current { get { return main; } }
        public static Camera[] allCameras
        {
            get
            {
                cameras.RemoveAll(c => !c);
                return cameras.Where(c => c.gameObject != null && c.isActiveAndEnabled && !c.transform.root.gameObject.isAsset).ToArray();
            }
        }
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; }
        public float orthographicSize { get; set; } = 1f;
        public bool orthographic { get; set; }
        public float farClipPlane { get; set; } = 1000f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public float aspect { get { return (float)Screen.width / Screen.height; } }
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        /// <summary>
        /// The rect field is ignored: this is always the whole screen, while Unity scales it by the
        /// camera's viewport rect.
        /// </summary>
        public Rect pixelRect { get { return new Rect(0, 0, Screen.width, Screen.height); } }
        /// <summary>An orthographic view of the camera's size: world units to pixels and back.</summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 l = transform.InverseTransformPoint(p);
            float unit = Screen.height / (2f * orthographicSize);
            return new Vector3(l.x * unit + Screen.width / 2f, l.y * unit + Screen.height / 2f, l.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = Screen.height / (2f * orthographicSize);
            return transform.TransformPoint(new Vector3((p.x - Screen.width / 2f) / unit, (p.y - Screen.height / 2f) / unit, p.z));
        }
        /// <summary>
        /// The ray's origin is the orthographic screen point and its direction the camera's
        /// forward, whatever the projection; Unity aims a perspective ray through the point.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(p), transform.forward); }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public float panLevel { get; set; } = 1f;
        public float time { get; set; }
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Unlike Unity, where isPlaying turns false once a non-looping clip ends, here it stays
        /// true until Stop or Pause, because no time passes for the clip.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
        /// <summary>
        /// The delay is ignored: playback starts at once, while Unity waits that many samples.
        /// </summary>
        public void Play(ulong delay) { Play(); }
        /// <summary>
        /// Nothing plays and isPlaying is not changed, while Unity plays the clip once over the
        /// current one.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
        public void Stop() { isPlaying = false; time = 0f; }
        public void Pause() { isPlaying = false; }
    }

    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }

    /// <summary>A blank clip (no art here) is empty: its length is 0.</summary>
    public class AnimationClip : Object
    {
        public float length { get; set; }
    }

    public class AnimationState
    {
        public string name { get; internal set; }
        public AnimationClip clip { get; internal set; }
        public bool enabled { get; set; }
        public float time { get; set; }
        public float speed { get; set; } = 1f;
        public float length { get { return clip != null ? clip.length : 0f; } }
        public float weight { get; set; } = 1f;
        public int layer { get; set; }
    }

    /// <summary>Keeps its clips and which one plays; nothing is animated, but a state plays for its clip's length
    /// and then stops, as a clip played once does (a blank clip ends at the frame's animation step).</summary>
    public class Animation : Behaviour, IEnumerable
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        internal void Advance(float deltaTime)
        {
            foreach (AnimationState s in states.Values.ToArray())
                if (s.enabled && (s.time += deltaTime * s.speed) >= s.length) { s.enabled = false; s.time = 0f; }
        }
        internal override void CopyState(Component from, Dictionary<Object, Object> map)
        {
            base.CopyState(from, map);
            foreach (AnimationState s in ((Animation)from).states.Values) AddClip(s.clip, s.name);
        }
        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; } = true;
        public AnimationState this[string name] { get { return State(name); } }
        AnimationState State(string name)
        {
            if (name == null) return null;
            if (!states.TryGetValue(name, out AnimationState s)) states[name] = s = new AnimationState { name = name, clip = new AnimationClip { name = name } };
            return s;
        }
        public void AddClip(AnimationClip clip, string newName) { State(newName).clip = clip; }
        public AnimationClip GetClip(string name) { return states.TryGetValue(name, out AnimationState s) ? s.clip : null; }
        public bool Play() { return Play(clip != null ? clip.name : states.Keys.FirstOrDefault()); }
        public bool Play(string animation)
        {
            if (animation == null) return false;
            foreach (AnimationState s in states.Values) s.enabled = false;
            AnimationState st = State(animation);
            st.enabled = true; st.time = 0f;
            return true;
        }
        /// <summary>
        /// The fade and the queue mode are ignored: the animation starts at once and stops all
        /// others, where Unity fades it in after the current ones end.
        /// </summary>
        public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue) { Play(animation); return State(animation); }
        /// <summary>
        /// The animation starts at once rather than after the others, and the state given is the
        /// clip's own, where Unity returns a new queued copy.
        /// </summary>
        public AnimationState PlayQueued(string animation, QueueMode queue) { Play(animation); return State(animation); }
        public AnimationState PlayQueued(string animation) { return PlayQueued(animation, QueueMode.CompleteOthers); }
        public void Stop() { foreach (AnimationState s in states.Values) s.enabled = false; }
        public void Stop(string name) { State(name).enabled = false; }
        public void Rewind() { foreach (AnimationState s in states.Values) s.time = 0f; }
        public void Rewind(string name) { State(name).time = 0f; }
        public bool isPlaying { get { return states.Values.Any(s => s.enabled); } }
        public bool IsPlaying(string name) { return states.TryGetValue(name, out AnimationState s) && s.enabled; }
        public IEnumerator GetEnumerator() { return states.Values.ToList().GetEnumerator(); }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        /// <summary>
        /// The box has zero size at the object's position, unlike Unity, which gives the collider's
        /// world-space extent.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }
    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }
    /// <summary>No physics world: a ray hits nothing.</summary>
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { hitInfo = new RaycastHit(); return false; }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { hitInfo = new RaycastHit(); return false; }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask) { hitInfo = new RaycastHit(); return false; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public bool loop { get; set; }
        public float duration { get; set; } = 1f;
        public float startLifetime { get; set; } = 5f;
        public float startSize { get; set; } = 1f;
        public void Play() { isPlaying = true; }
        public void Play(bool withChildren) { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Stop(bool withChildren) { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public void Clear() { }
    }

    /// <summary>There is no Android here: a call is logged and answers the type's default.</summary>
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { Debug.Log("AndroidJavaObject " + className + ": no Android here"); }
        public void Call(string methodName, params object[] args) { Debug.Log("AndroidJavaObject.Call " + methodName + ": no Android here"); }
        public T Call<T>(string methodName, params object[] args) { Call(methodName, args); return default(T); }
        public void CallStatic(string methodName, params object[] args) { Call(methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { Call(methodName, args); return default(T); }
        public T Get<T>(string fieldName) { Call(fieldName); return default(T); }
        public T GetStatic<T>(string fieldName) { Call(fieldName); return default(T); }
        public void Dispose() { }
    }
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
