// Stand-in for the Unity player loop: one frame at a time on a simulated clock, driven by a host (Engine.Frame).
// Lifecycle messages, coroutines, Invoke timers, Destroy and level loading run here as Unity runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Timer { public MonoBehaviour owner; public string methodName; public float due, repeat = -1f; public Action action; }
        class PendingLoad { public string name; public bool additive; public AsyncOperation operation; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Timer> timers = new List<Timer>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<PendingLoad> loads = new List<PendingLoad>();
        static readonly Dictionary<string, List<KeyValuePair<string, Type[]>>> scenes = new Dictionary<string, List<KeyValuePair<string, Type[]>>>();
        static readonly HashSet<string> sceneObjects = new HashSet<string>();
        static readonly HashSet<Type> controllers = new HashSet<Type>();
        static readonly Dictionary<Module, HashSet<int>> fieldsSetByCode = new Dictionary<Module, HashSet<int>>();
        static readonly Dictionary<string, Type> typesByName = new Dictionary<string, Type>();
        static List<MonoBehaviour> deferredAwake;

        /// <summary>Raised with the scene name after each level load.</summary>
        public static event Action<string> SceneLoaded;
        /// <summary>Exceptions thrown by game code inside a message, coroutine or invoke (Unity logs them and goes on).</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();
        public static bool QuitRequested { get; internal set; }

        /// <summary>Names the controller objects (and their component types) that a scene holds.</summary>
        public static void RegisterScene(string scene, string objectName, params Type[] components)
        {
            if (!scenes.TryGetValue(scene, out var list)) scenes[scene] = list = new List<KeyValuePair<string, Type[]>>();
            list.Add(new KeyValuePair<string, Type[]>(objectName, components));
            // A scene's controller objects are its roots with scripts; "Parent/Child" entries and bare roots are content
            // that the scene held.
            if (objectName.Contains("/") || components.Length == 0) return;
            sceneObjects.Add(objectName);
            foreach (Type t in components) if (typeof(MonoBehaviour).IsAssignableFrom(t)) controllers.Add(t);
        }

        /// <summary>An object that the registry places in a scene: absent unless its scene made it.</summary>
        internal static bool IsSceneObject(string name) { return sceneObjects.Contains(name); }
        /// <summary>A script that the registry places on a scene's object: never added on demand.</summary>
        internal static bool IsController(Type type) { return controllers.Contains(type); }

        /// <summary>Clears every object, coroutine and timer and resets the clock, as a fresh start of the player.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) DestroyNow(go);
            objects.Clear(); coroutines.Clear(); timers.Clear(); destroyQueue.Clear(); loads.Clear(); Exceptions.Clear(); Debug.Errors.Clear();
            QuitRequested = false;
            Time.Reset();
            Random.seed = 0;
            Application.loadedLevelName = "";
        }

        /// <summary>Runs one frame: Start, FixedUpdate, Update, coroutines, animations and timers, LateUpdate, then destroys and level loads.</summary>
        public static void Frame()
        {
            foreach (MonoBehaviour mb in Behaviours())
                if (!mb.started && mb.awoken && !mb.destroyed && mb.isActiveAndEnabled) { mb.started = true; Call(mb, "Start", null, false); }
            foreach (MonoBehaviour mb in Behaviours()) if (mb.started && mb.isActiveAndEnabled) Call(mb, "FixedUpdate", null, false);
            foreach (MonoBehaviour mb in Behaviours()) if (mb.started && mb.isActiveAndEnabled) Call(mb, "Update", null, false);
            foreach (Coroutine c in coroutines.ToArray()) if (coroutines.Contains(c) && c.stepFrame != Time.frameCount) Step(c);
            foreach (GameObject g in objects.ToArray())
                if (g.activeInHierarchy) foreach (Animation a in g.components.OfType<Animation>().ToArray()) if (a.enabled) a.Advance(Time.deltaTime);
            foreach (Timer t in timers.ToArray())
            {
                if (t.due > Time.time || !timers.Contains(t)) continue;
                if (t.repeat > 0f) t.due += Math.Max(t.repeat, Time.deltaTime); else timers.Remove(t);
                if (t.action != null) Guard(t.action);
                else if (t.owner != null && !t.owner.destroyed && t.owner.gameObject.activeInHierarchy) Call(t.owner, t.methodName, null, false);
            }
            foreach (MonoBehaviour mb in Behaviours()) if (mb.started && mb.isActiveAndEnabled) Call(mb, "LateUpdate", null, false);
            foreach (Coroutine c in coroutines.ToArray()) if (coroutines.Contains(c) && c.wait is WaitForEndOfFrame) { c.wait = null; Step(c); }
            foreach (Object o in destroyQueue.ToArray()) DestroyNow(o);
            destroyQueue.Clear();
            foreach (PendingLoad load in loads.ToArray()) { loads.Remove(load); Load(load); }
            Input.EndFrame();
            WWW.AwaitInFlight();
            Time.Advance();
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return objects.ToArray().SelectMany(g => g.components.ToArray()).OfType<MonoBehaviour>();
        }

        internal static bool Guard(Action action)
        {
            try { action(); return true; }
            catch (Exception e) { Report(e is TargetInvocationException t && t.InnerException != null ? t.InnerException : e); return false; }
        }
        static void Report(Exception e) { Exceptions.Add(e); Debug.LogException(e); }

        /// <summary>Makes a component as Unity does: an exception thrown by its constructor (its field initialisers) is
        /// logged and counted, and the component is made all the same, its engine part (enabled ...) as always.</summary>
        internal static Component Create(Type type)
        {
            var c = (Component)RuntimeHelpers.GetUninitializedObject(type);
            if (!Guard(() => Constructor(type).Invoke(c, null)))
            {
                Type engineType = type;
                while (engineType.Assembly != typeof(Engine).Assembly) engineType = engineType.BaseType;
                Constructor(engineType).Invoke(c, null);
            }
            return c;
        }
        static ConstructorInfo Constructor(Type type)
        {
            return type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
        }

        /// <summary>Adds the component; one that stands in for what a scene or prefab held (fillReferences) first gets
        /// the references that its inspector set.</summary>
        internal static Component Attach(GameObject go, Component c, bool fillReferences = false)
        {
            c.owner = go;
            go.components.Add(c);
            if (fillReferences && c is MonoBehaviour script) Guard(() => FillReferences(script));
            if (c is MonoBehaviour mb && go.activeInHierarchy && !go.transform.root.gameObject.isAsset)
            {
                if (deferredAwake != null) deferredAwake.Add(mb); else Awake(mb);
            }
            return c;
        }
        /// <summary>A public field of a GameObject, Transform or component type that no code sets was set in the scene's
        /// inspector: while still null it gets an empty child object of that type, named after the field. Scripts that
        /// the registry places in scenes are left out (they stay in their own scene).</summary>
        static void FillReferences(MonoBehaviour mb)
        {
            foreach (FieldInfo f in mb.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                Type t = f.FieldType;
                bool component = typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour);
                if ((t != typeof(GameObject) && !component) || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) ||
                    f.GetValue(mb) != null || IsController(t) || SetByCode(f)) continue;
                Transform child = mb.transform.MakeChild(f.Name);
                f.SetValue(mb, t == typeof(GameObject) ? child.gameObject : t == typeof(Transform) ? child : Attach(child.gameObject, Create(t)));
            }
        }
        static bool SetByCode(FieldInfo field)
        {
            if (!fieldsSetByCode.TryGetValue(field.Module, out HashSet<int> set))
            {
                fieldsSetByCode[field.Module] = set = new HashSet<int>();
                Type[] types;
                try { types = field.Module.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(x => x != null).ToArray(); }
                const BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                foreach (Type t in types)
                    foreach (MethodBase m in t.GetMethods(all).Concat<MethodBase>(t.GetConstructors(all)))
                    {
                        byte[] il = m.GetMethodBody()?.GetILAsByteArray();
                        if (il == null) continue;
                        // stfld or ldflda (a store or a ref/out) of a field defined in this module; a store of null
                        // (ldnull, stfld: clearing a reference after use) does not stand for the inspector's object.
                        for (int i = 0; i + 4 < il.Length; i++)
                            if ((il[i] == 0x7D || il[i] == 0x7C) && il[i + 4] == 0x04 && !(il[i] == 0x7D && i > 0 && il[i - 1] == 0x14))
                                set.Add(BitConverter.ToInt32(il, i + 1));
                    }
            }
            return set.Contains(field.MetadataToken);
        }

        static void Awake(MonoBehaviour mb)
        {
            if (mb.awoken || mb.destroyed) return;
            mb.awoken = true;
            Call(mb, "Awake", null, false);
            if (mb.enabled && !mb.destroyed) Call(mb, "OnEnable", null, false);
        }

        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            if (go.transform.root.gameObject.isAsset) return;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                if (nowActive) { if (!mb.awoken) Awake(mb); else if (mb.enabled) Call(mb, "OnEnable", null, false); }
                else
                {
                    coroutines.RemoveAll(co => co.owner == mb);
                    if (mb.awoken && mb.enabled) Call(mb, "OnDisable", null, false);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) ActivationChanged(child.gameObject, nowActive);
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                bool active = go.activeInHierarchy;
                foreach (Component c in go.components.ToArray()) DestroyComponent(c, active);
                go.transform.SetParentKeepLocal(null);
                objects.Remove(go);
                go.destroyed = true;
            }
            else if (obj is Transform) Debug.LogError("Destroying the Transform component of " + obj.name + " is not allowed");
            else if (obj is Component c) { DestroyComponent(c, c.gameObject.activeInHierarchy); c.gameObject.components.Remove(c); }
            else obj.destroyed = true;
        }
        static void DestroyComponent(Component c, bool active)
        {
            if (c is MonoBehaviour mb && mb.awoken)
            {
                if (active && mb.enabled) Call(mb, "OnDisable", null, false);
                Call(mb, "OnDestroy", null, false);
            }
            coroutines.RemoveAll(co => co.owner == c);
            timers.RemoveAll(t => t.owner == c);
            c.destroyed = true;
        }

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (ReferenceEquals(original, null)) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is Component comp)
            {
                GameObject copy = (GameObject)Clone(comp.gameObject, position, rotation);
                return copy.components[comp.gameObject.components.IndexOf(comp)];
            }
            if (!(original is GameObject source)) { Object o = original.CloneBlank(); o.destroyed = false; o.name = original.name + "(Clone)"; return o; }
            // The whole copy is built and its references inside the copied tree point at the copies before any Awake runs.
            List<MonoBehaviour> outer = deferredAwake;
            deferredAwake = new List<MonoBehaviour>();
            var map = new Dictionary<Object, Object>();
            GameObject result = CloneTree(source, source.name + "(Clone)", null, map);
            foreach (var pair in map) if (pair.Key is Component c && !(c is Transform)) ((Component)pair.Value).CopyState((Component)pair.Key, map);
            if (position.HasValue) result.transform.position = position.Value;
            if (rotation.HasValue) result.transform.rotation = rotation.Value;
            List<MonoBehaviour> awake = deferredAwake;
            deferredAwake = outer;
            foreach (MonoBehaviour mb in awake) if (outer != null) outer.Add(mb); else if (mb.gameObject.activeInHierarchy) Awake(mb);
            return result;
        }
        static GameObject CloneTree(GameObject source, string name, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(name) { tag = source.tag, layer = source.layer };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.SetActive(source.activeSelf);
            copy.transform.SetParentKeepLocal(parent);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.ToArray())
                if (!(c is Transform)) map[c] = Attach(copy, Create(c.GetType()));
            foreach (Transform child in source.transform.children.ToArray()) CloneTree(child.gameObject, child.name, copy.transform, map);
            return copy;
        }

        /// <summary>Copies what Unity serializes (public or [SerializeField] fields of serializable types), each
        /// reference to an object of the copied tree pointing at its copy.</summary>
        internal static void CopySerialized(object from, object to, Type stop, Dictionary<Object, Object> map, int depth)
        {
            for (Type t = from.GetType(); t != null && t != stop && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType))
                        f.SetValue(to, CopyValue(f.GetValue(from), map, depth));
        }
        static bool Serializable(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && Serializable(t.GetElementType());
            if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]);
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            // Only value types from the engine's own assembly, such as Vector3, count as
            // serializable here. Unity also serializes user-defined structs that carry
            // [Serializable], but this stub skips those fields when it copies.
            if (t.IsValueType) return t.Assembly == typeof(Vector3).Assembly;
            return t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && t.Assembly != typeof(object).Assembly;
        }
        internal static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object copy) ? copy : o;
                case string _: return value;
                case Array a:
                    Array arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map, depth), i);
                    return arr;
                case IList l:
                    var list = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object e in l) list.Add(CopyValue(e, map, depth));
                    return list;
            }
            if (value.GetType().IsValueType || depth >= 7) return value.GetType().IsValueType ? value : null;
            object instance = Activator.CreateInstance(value.GetType(), true);
            CopySerialized(value, instance, typeof(object), map, depth + 1);
            return instance;
        }

        internal static Type FindType(string name)
        {
            if (typesByName.TryGetValue(name, out Type t)) return t;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(x => x != null).ToArray(); }
                t = types.FirstOrDefault(x => x.FullName == name || x.Name == name);
                if (t != null) break;
            }
            return typesByName[name] = t;
        }

        internal static MethodInfo FindMethod(Type type, string name, object arg)
        {
            MethodInfo none = null, one = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 1 && one == null && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg))) one = m;
                    if (ps.Length == 0 && none == null) none = m;
                }
            }
            return arg == null ? none ?? one : one ?? none;
        }

        /// <summary>Calls a message method by name, as SendMessage does; a method that returns IEnumerator runs as a coroutine.</summary>
        internal static bool Call(MonoBehaviour mb, string name, object arg, bool withArgument)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, withArgument ? arg : null);
            if (m == null) return false;
            Guard(() =>
            {
                object result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
                if (result is IEnumerator routine) StartCoroutine(mb, routine, name);
            });
            return true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, root = routine, methodName = methodName };
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            if (c.wait != null && !Ready(c)) return;
            c.wait = null;
            c.stepFrame = Time.frameCount;
            while (c.stack.Count > 0)
            {
                IEnumerator top = c.stack.Peek();
                bool more = false;
                if (!Guard(() => more = top.MoveNext())) break;
                if (!coroutines.Contains(c)) return;
                if (!more) { c.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                if (y is WaitForSeconds w) c.due = Time.time + w.seconds;
                c.wait = y;
                if (!(y is WaitForEndOfFrame) && Ready(c)) c.wait = null;
                return;
            }
            c.done = true;
            coroutines.Remove(c);
            foreach (Coroutine waiter in coroutines.ToArray()) if (waiter.wait == c) Step(waiter);
        }
        static bool Ready(Coroutine c)
        {
            switch (c.wait)
            {
                case WaitForSeconds _: return Time.time >= c.due;
                case Coroutine co: return co.done || !coroutines.Contains(co);
                case WWW www: return www.isDone;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string methodName, float time, float repeat)
        {
            timers.Add(new Timer { owner = owner, methodName = methodName, due = Time.time + time, repeat = repeat });
        }

        internal static AsyncOperation QueueLoad(string name, bool additive)
        {
            var load = new PendingLoad { name = name, additive = additive, operation = new AsyncOperation() };
            loads.Add(load);
            return load.operation;
        }
        static void Load(PendingLoad load)
        {
            if (!load.additive)
            {
                foreach (GameObject go in objects.ToArray())
                    if (go.transform.parentValue == null && !go.keepOnLoad) DestroyNow(go);
                coroutines.RemoveAll(c => c.owner.destroyed);
                Application.loadedLevelName = load.name;
            }
            deferredAwake = new List<MonoBehaviour>();
            if (scenes.TryGetValue(load.name, out var list))
                foreach (var entry in list)
                {
                    // "Parent/Child" names a child object of the scene's object Parent.
                    int slash = entry.Key.LastIndexOf('/');
                    var go = new GameObject(entry.Key.Substring(slash + 1));
                    if (slash > 0) go.transform.parent = GameObject.Find(entry.Key.Substring(0, slash)).transform;
                    foreach (Type t in entry.Value) Attach(go, Create(t), true);
                }
            else Debug.Log("Scene '" + load.name + "' has no entry in the scene registry: loaded empty");
            List<MonoBehaviour> awake = deferredAwake;
            deferredAwake = null;
            foreach (MonoBehaviour mb in awake) if (mb.gameObject.activeInHierarchy) Awake(mb);
            load.operation.isDone = true;
            load.operation.progress = 1f;
            SceneLoaded?.Invoke(load.name);
            // The level argument is always 0 here, unlike Unity, which passes the build index of
            // the loaded scene.
            foreach (MonoBehaviour mb in Behaviours()) if (mb.isActiveAndEnabled) Call(mb, "OnLevelWasLoaded", 0, true);
        }
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal bool done;
        internal int stepFrame = -1;
        internal float due;
    }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    /// <summary>
    /// Ready has no case for this type, so a coroutine that yields it is treated as if it yielded
    /// null and resumes on the next frame after Update. Unity instead resumes it after the next
    /// FixedUpdate.
    /// </summary>
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        /// <summary>
        /// The value is stored but nothing in the stub reads it. Queued loads run in the order they
        /// were queued at the end of the frame, unlike Unity, where priority changes the order in
        /// which pending async operations are carried out.
        /// </summary>
        public int priority { get; set; }
    }

    public static class Time
    {
        public const float Step = 1f / 60f;
        static int frames;
        static float now, real;
        public static float timeScale = 1f;
        /// <summary>
        /// Setting this changes nothing in this stub: Frame calls FixedUpdate exactly once per
        /// frame, unlike Unity, which runs FixedUpdate as many times as whole fixedDeltaTime steps
        /// fit into the time that passed, possibly zero or several times in one frame.
        /// </summary>
        public static float fixedDeltaTime = Step;
        public static float time { get { return now; } }
        /// <summary>
        /// Here fixedTime is always equal to time, unlike Unity, which advances fixedTime in
        /// fixedDeltaTime steps and can therefore lag behind time within a frame.
        /// </summary>
        public static float fixedTime { get { return now; } }
        /// <summary>
        /// Every frame lasts exactly Step scaled by timeScale: with timeScale 0.5 this is 1/120 of
        /// a second. Unity instead measures the real duration of the last frame.
        /// </summary>
        public static float deltaTime { get { return Step * timeScale; } }
        /// <summary>
        /// This advances by exactly 1/60 per frame and ignores timeScale, unlike Unity, where it is
        /// the actual wall-clock time since the player started.
        /// </summary>
        public static float realtimeSinceStartup { get { return real; } }
        public static int frameCount { get { return frames; } }
        internal static void Advance() { frames++; now += deltaTime; real += Step; }
        internal static void Reset() { frames = 0; now = real = 0f; timeScale = 1f; }
    }
}
