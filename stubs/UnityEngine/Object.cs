// Stand-in for UnityEngine.Object, GameObject, Component, Behaviour and MonoBehaviour.
// There are no scenes or prefabs: a looked-up object that does not exist is made empty on demand, and a component
// that it lacks is added, except what the host's scene registry places in a scene (see Engine.RegisterScene).
// Activity is Unity 4's: `active` reads activeInHierarchy and sets the object's own flag.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        readonly int id = ++nextId;
        internal bool destroyed;
        public virtual string name { get; set; }
        public HideFlags hideFlags { get; set; }

        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static implicit operator bool(Object o) { return !IsNull(o); }
        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object other ? this == other : o == null && destroyed; }
        public override int GetHashCode() { return id; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            if (t <= 0f) Engine.destroyQueue.Add(obj);
            else Engine.timers.Add(new Engine.Timer { due = Time.time + t, action = () => Destroy(obj) });
        }
        public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }
        /// <summary>
        /// The allowDestroyingAssets flag is ignored in this stub, so an asset is destroyed either
        /// way. Unity refuses to destroy an asset unless the flag is true and logs an error
        /// instead.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { Engine.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }

        public static Object Instantiate(Object original) { return Engine.Clone(original, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, position, rotation); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null, null); }

        /// <summary>As in Unity, the array is of the asked type, so that `FindObjectsOfType(typeof(T)) as T[]` works.</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            IEnumerable<GameObject> active = Engine.objects.Where(g => g.activeInHierarchy);
            Object[] found = typeof(GameObject).IsAssignableFrom(type) ? active.ToArray() : active.SelectMany(g => g.components).Where(c => type.IsInstanceOfType(c)).ToArray();
            Object[] result = typeof(Object).IsAssignableFrom(type) ? (Object[])Array.CreateInstance(type, found.Length) : new Object[found.Length];
            Array.Copy(found, result, found.Length);
            return result;
        }
        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }

        internal virtual Object CloneBlank() { return (Object)MemberwiseClone(); }
    }

    public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSave = 4, NotEditable = 8, HideAndDontSave = 13 }
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    public enum Space { World, Self }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keepOnLoad;
        /// <summary>Made when it was looked up by name: the missing scene held it under a parent that the code never names.</summary>
        internal bool madeOnDemand;
        /// <summary>A parent made for an object made on demand (Transform.parent): it stands for no name.</summary>
        internal bool madeParent;
        /// <summary>At the top of the scene as the code names it: a root, or under parents that were only made for it.</summary>
        internal bool AtTop { get { Transform p = transform.parentValue; return p == null || p.gameObject.madeParent && p.gameObject.AtTop; } }
        /// <summary>A prefab or asset: kept out of the scene, its scripts not woken until it is instantiated.</summary>
        internal bool isAsset;
        bool activeSelfValue = true;
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, new Type[0]) { }
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            Engine.objects.Add(this);
            Engine.Attach(this, new Transform());
            foreach (Type t in types) AddComponent(t);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfValue; } }
        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !activeSelfValue) return false;
                Transform p = transform.parentValue;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value || destroyed) return;
            bool wasActive = activeInHierarchy;
            activeSelfValue = value;
            if (wasActive != activeInHierarchy) Engine.ActivationChanged(this, !wasActive);
        }
        public void SetActiveRecursively(bool state)
        {
            foreach (Transform child in transform.children.ToArray()) child.gameObject.SetActiveRecursively(state);
            SetActive(state);
        }

        public Component AddComponent(Type componentType) { return Engine.Attach(this, Engine.Create(componentType)); }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(string className) { return AddComponent(Engine.FindType(className)); }

        /// <summary>A component that the object lacks is added, as the scene or prefab would have held it; not a script
        /// that the scene registry places on a scene's object.</summary>
        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            if (type.IsAbstract || type.IsInterface || !typeof(Component).IsAssignableFrom(type) || Engine.IsController(type)) return null;
            return Engine.Attach(this, Engine.Create(type), true);
        }
        public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }
        public Component GetComponent(string type) { Type t = Engine.FindType(type); return t == null ? null : GetComponent(t); }
        public Component GetComponentInChildren(Type type)
        {
            foreach (Component c in GetComponentsInChildren(type, false)) return c;
            return GetComponent(type);
        }
        public T GetComponentInChildren<T>() where T : class { return GetComponentInChildren(typeof(T)) as T; }
        public Component[] GetComponents(Type type) { return components.Where(c => type.IsInstanceOfType(c) && !c.destroyed).ToArray(); }
        public T[] GetComponents<T>() where T : class { return GetComponents(typeof(T)).Cast<T>().ToArray(); }
        public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            var found = new List<Component>();
            Collect(this, type, includeInactive, found);
            return found.ToArray();
        }
        static void Collect(GameObject go, Type type, bool includeInactive, List<Component> found)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            found.AddRange(go.GetComponents(type));
            foreach (Transform child in go.transform.children) Collect(child.gameObject, type, includeInactive, found);
        }
        public T[] GetComponentsInChildren<T>() where T : class { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : class { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            if (activeInHierarchy) foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb) received |= Engine.Call(mb, methodName, value, true);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
        }
        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
        /// <summary>
        /// The options argument never leads to an error log in this stub. Each level sends with
        /// DontRequireReceiver and passes options down only to the next level, so a broadcast that
        /// no script receives stays silent. Unity logs an error when RequireReceiver is given and
        /// nothing in the hierarchy receives the message.
        /// </summary>
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            if (!activeInHierarchy) return;
            SendMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
            foreach (Transform child in transform.children.ToArray()) child.gameObject.BroadcastMessage(methodName, parameter, options);
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }

        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            string path = name.TrimStart('/');
            int slash = path.IndexOf('/');
            string rootName = slash < 0 ? path : path.Substring(0, slash);
            // An active object first (as Unity finds), else the scene's inactive one, else a new one; but an object that
            // the scene registry places in a scene is there only when its scene made it.
            GameObject found = Engine.objects.FirstOrDefault(g => g.name == rootName && g.AtTop && g.activeInHierarchy)
                ?? (slash < 0 ? Engine.objects.FirstOrDefault(g => g.name == rootName && g.activeInHierarchy) : null)
                ?? Engine.objects.FirstOrDefault(g => g.name == rootName && g.AtTop)
                ?? (slash < 0 ? Engine.objects.FirstOrDefault(g => g.name == rootName) : null)
                ?? (Engine.IsSceneObject(rootName) ? null : new GameObject(rootName) { madeOnDemand = true });
            return slash < 0 || found == null ? found : found.transform.Find(path.Substring(slash + 1)).gameObject;
        }
    }

    public class Component : Object
    {
        internal GameObject owner;
        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner?.transform; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }
        public override string name { get { return owner?.name; } set { owner.name = value; } }
        /// <summary>Unity 3's alias of gameObject.active.</summary>
        public bool active { get { return owner.active; } set { owner.active = value; } }

        public Component GetComponent(Type type) { return owner.GetComponent(type); }
        public T GetComponent<T>() where T : class { return owner.GetComponent<T>(); }
        public Component GetComponent(string type) { return owner.GetComponent(type); }
        public T GetComponentInChildren<T>() where T : class { return owner.GetComponentInChildren<T>(); }
        public Component GetComponentInChildren(Type type) { return owner.GetComponentInChildren(type); }
        public Component[] GetComponents(Type type) { return owner.GetComponents(type); }
        public T[] GetComponents<T>() where T : class { return owner.GetComponents<T>(); }
        public T[] GetComponentsInChildren<T>() where T : class { return owner.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : class { return owner.GetComponentsInChildren<T>(includeInactive); }
        public Component[] GetComponentsInChildren(Type type) { return owner.GetComponentsInChildren(type); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return owner.GetComponentsInChildren(type, includeInactive); }
        public void SendMessage(string methodName) { owner.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { owner.SendMessage(methodName, value, options); }
        public void SendMessage(string methodName, SendMessageOptions options) { owner.SendMessage(methodName, options); }
        public void BroadcastMessage(string methodName) { owner.BroadcastMessage(methodName); }
        public void BroadcastMessage(string methodName, object parameter) { owner.BroadcastMessage(methodName, parameter); }
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { owner.BroadcastMessage(methodName, parameter, options); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { owner.BroadcastMessage(methodName, options); }
        public Renderer renderer { get { return owner.renderer; } }
        public Animation animation { get { return owner.animation; } }
        public AudioSource audio { get { return owner.audio; } }
        public Camera camera { get { return owner.camera; } }
        public Collider collider { get { return owner.collider; } }

        /// <summary>Instantiate: a built-in component copies all its state, references into the copied tree pointing at the copies.</summary>
        internal virtual void CopyState(Component from, Dictionary<Object, Object> map)
        {
            for (Type t = GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly) f.SetValue(this, f.FieldType.IsArray || typeof(Object).IsAssignableFrom(f.FieldType) ? Engine.CopyValue(f.GetValue(from), map, 7) : f.GetValue(from));
        }
    }

    public class Behaviour : Component
    {
        internal bool enabledValue = true;
        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue == value) return;
                enabledValue = value;
                if (owner != null && owner.activeInHierarchy && this is MonoBehaviour mb)
                    Engine.Call(mb, value ? "OnEnable" : "OnDisable", null, false);
            }
        }
        public bool isActiveAndEnabled { get { return enabledValue && owner != null && owner.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public bool useGUILayout = true;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Engine.FindMethod(GetType(), methodName, value);
            if (m == null) { Debug.LogError("Coroutine " + methodName + " not found on " + GetType().Name); return null; }
            var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            return Engine.StartCoroutine(this, routine, methodName);
        }
        public void StopCoroutine(string methodName) { Engine.coroutines.RemoveAll(c => c.owner == this && c.methodName == methodName); }
        public void StopCoroutine(IEnumerator routine) { Engine.coroutines.RemoveAll(c => c.owner == this && c.root == routine); }
        public void StopCoroutine(Coroutine routine) { Engine.coroutines.Remove(routine); }

        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { Engine.timers.RemoveAll(t => t.owner == this); }
        public void CancelInvoke(string methodName) { Engine.timers.RemoveAll(t => t.owner == this && t.methodName == methodName); }

        public static void print(object message) { Debug.Log(message); }

        /// <summary>Instantiate copies what Unity serializes: the enabled flag, and public or [SerializeField] fields.</summary>
        internal override void CopyState(Component from, Dictionary<Object, Object> map)
        {
            enabledValue = ((Behaviour)from).enabledValue;
            Engine.CopySerialized(from, this, typeof(MonoBehaviour), map, 0);
        }
    }
}
