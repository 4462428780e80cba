// Stand-in for the Unity engine (UnityEngine), which no registry serves: objects, components,
// transforms, behaviours and the frame loop. Engine is the host's side: the example and the tests
// register scenes, load them, run frames and press keys through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int count;
        internal int id = ++count;
        internal bool destroyed;
        string label;

        public virtual string name { get => label; set => label = value; }

        // Unity's meaning: a destroyed object compares equal to null and tests false.
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => a ? b && ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other ? this == other : o is null && !this;
        public override int GetHashCode() => id;
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);

        /// <summary>
        /// The original is cast to GameObject, so passing a component throws InvalidCastException
        /// here. Unity also clones components and returns the copy's component.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
            Engine.Clone((GameObject)original, position, rotation);

        internal Object Copy()
        {
            var o = (Object)MemberwiseClone();
            o.id = ++count;
            return o;
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Component : Object
    {
        internal GameObject owner;
        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public override string name { get => owner.name; set => owner.name = value; }
        public string tag { get => owner.tag; set => owner.tag = value; }
        /// <summary>
        /// An undefined tag simply compares false in this stub. Unity reports an error for a tag
        /// that is not in the project's tag list.
        /// </summary>
        public bool CompareTag(string tag) => owner.tag == tag;
        public T GetComponent<T>() => owner.GetComponent<T>();

        public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver) =>
            Engine.Require(Engine.Send(owner, methodName, value), methodName, options);

        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            for (var t = transform; t; t = t.parent) received |= Engine.Send(t.gameObject, methodName, value);
            Engine.Require(received, methodName, options);
        }
    }

    public class Behaviour : Component
    {
        bool on = true;
        public bool enabled { get => on; set { if (on == value) return; on = value; Engine.Sync(this); } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started;
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);
        /// <summary>
        /// This stops coroutines whose iterator came from that method, however they were started.
        /// Unity's string overload stops only coroutines started by name.
        /// </summary>
        public void StopCoroutine(string methodName) => Engine.StopRoutines(this, methodName);
        public void Invoke(string methodName, float time) => Engine.Later(this, methodName, time);
        public static void print(object message) => Debug.Log(message);
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double wake;
        internal int frame;
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, asset;
        /// <summary>
        /// Any string is accepted here. Unity throws when a tag that is not defined in the project
        /// is assigned.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Engine.SyncTree(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            Attach(c);
            Engine.Sync(c);
            return c;
        }

        internal void Attach(Component c)
        {
            c.owner = this;
            components.Add(c);
        }

        public T GetComponent<T>()
        {
            foreach (var c in components) if (c is T t && !c.destroyed) return t;
            return default;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (var c in components) if (c is T t && !c.destroyed) list.Add(t);
            return list.ToArray();
        }

        /// <summary>
        /// Only a whole-name match is found here. Unity also accepts a path separated by slashes.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (var g in Engine.objects) if (g.name == name && g.activeInHierarchy) return g;
            return null;
        }
    }

    /// <summary>Position and rotation are kept relative to the parent, so children follow it;
    /// scale stays the object's own.</summary>
    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent => parentTransform;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>Keeps the local position and rotation, now relative to the new parent.</summary>
        public void SetParent(Transform p)
        {
            // Unity's one-argument SetParent keeps the world position. Here the local values are
            // kept, so the world position moves with the new parent.
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            Engine.SyncTree(gameObject);
        }

        public Vector3 position
        {
            get => parentTransform is null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
            set => localPosition = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
        }

        public Quaternion rotation
        {
            get => parentTransform is null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Vector3 forward => rotation * Vector3.forward;
        public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        public void Translate(Vector3 translation) => position += TransformDirection(translation);
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

        public void LookAt(Transform target)
        {
            var d = target.position - position;
            if (d.sqrMagnitude > 0) rotation = Quaternion.LookRotation(d);
        }
    }

    /// <summary>The host's side of the stand-in: scenes, the frame loop, keys, and a reset for tests.</summary>
    public static class Engine
    {
        public const float Step = 0.02f;
        public static Action<string> Log = Console.WriteLine;
        public static event Action<string> Loaded;
        public static bool Quitting { get; internal set; }
        public static int Errors { get; private set; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        internal static double time;
        internal static int scene = -1;
        internal static AsyncOperation loading;
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        static readonly List<(GameObject obj, double due)> doomed = new List<(GameObject, double)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly HashSet<KeyCode> keysNext = new HashSet<KeyCode>();
        static readonly HashSet<Renderer> seen = new HashSet<Renderer>();
        static Dictionary<long, Contact> touching = new Dictionary<long, Contact>();
        static int frame, pending = -1;
        static bool building;

        /// <summary>Adds a scene in build order, or replaces the one of that name.</summary>
        public static void AddScene(string name, Action build)
        {
            int i = IndexOf(name);
            if (i < 0) scenes.Add(new KeyValuePair<string, Action>(name, build));
            else scenes[i] = new KeyValuePair<string, Action>(name, build);
        }

        internal static int IndexOf(string name) => scenes.FindIndex(s => s.Key == name);

        internal static void Request(int index)
        {
            if (index < 0 || index >= scenes.Count) Debug.Log("Scene " + index + " couldn't be loaded");
            else pending = index;
        }

        /// <summary>Destroys the current scene's objects, builds the scene and wakes its objects.</summary>
        public static void Load(int index)
        {
            pending = -1;
            Unload();
            scene = index;
            building = true;
            try { scenes[index].Value(); } finally { building = false; }
            foreach (var g in objects.ToArray()) if (g.transform.parent is null) SyncTree(g);
            if (loading != null) { loading.isDone = true; loading.progress = 1f; loading = null; }
            Loaded?.Invoke(scenes[index].Key);
        }

        /// <summary>Marks an object as an asset (a prefab): kept out of the scene, only cloned.</summary>
        public static void Asset(GameObject g)
        {
            g.asset = true;
            objects.Remove(g);
            foreach (var t in g.transform.children) Asset(t.gameObject);
        }

        /// <summary>The scene's object of that name, active or not.</summary>
        public static GameObject Named(string name) => objects.Find(g => g.name == name);

        /// <summary>The key goes up in the next frame.</summary>
        public static void KeyUp(KeyCode key) => keysNext.Add(key);

        public static void Run(float seconds)
        {
            for (int n = (int)Math.Ceiling(seconds / Step - 1e-4); n > 0 && !Quitting; n--) Frame();
        }

        /// <summary>Runs one frame; the player's input, if any, comes after the Start calls, as a
        /// button click comes after the scene has started.</summary>
        public static void Frame(Action input = null)
        {
            frame++;
            Time.deltaTime = Step * Time.timeScale;
            time += Time.deltaTime;
            keysUp.Clear(); keysUp.UnionWith(keysNext); keysNext.Clear();
            for (bool any = true; any;)
            {
                any = false;
                foreach (var m in Live<MonoBehaviour>()) if (m.live && !m.started) { any = m.started = true; Call(m, "Start"); }
            }
            input?.Invoke();
            if (Time.deltaTime > 0)
            {
                // FixedUpdate runs once per frame here, using the frame's deltaTime. Unity runs it
                // zero or more times per frame at its own fixed timestep.
                Broadcast("FixedUpdate");
                foreach (var rb in Live<Rigidbody>()) rb.Move(Time.deltaTime);
                Triggers();
            }
            Broadcast("Update");
            foreach (var agent in Live<NavMeshAgent>()) agent.Move(Time.deltaTime);
            foreach (var i in invokes.ToArray())
                if (time + 1e-6 >= i.due) { invokes.Remove(i); if (i.owner) Call(i.owner, i.method); }
            foreach (var c in routines.ToArray())
            {
                if (!routines.Contains(c)) continue;
                if (!c.owner || !c.owner.gameObject.activeInHierarchy) routines.Remove(c);
                else if (c.frame < frame && time + 1e-6 >= c.wake && !Advance(c)) routines.Remove(c);
            }
            Broadcast("LateUpdate");
            Visibility();
            foreach (var d in doomed.ToArray()) if (time + 1e-6 >= d.due) { doomed.Remove(d); Kill(d.obj); }
            if (pending >= 0) Load(pending);
        }

        public static void Reset()
        {
            Unload();
            objects.Clear(); keysUp.Clear(); keysNext.Clear(); PlayerPrefs.values.Clear();
            time = 0; frame = 0; scene = pending = -1; loading = null; Quitting = false; Errors = 0;
            Time.timeScale = 1f;
        }

        /// <summary>Destroys the scene's objects and drops what was pending for them.</summary>
        static void Unload()
        {
            foreach (var g in objects.ToArray()) if (g.transform.parent is null) Kill(g);
            routines.Clear(); invokes.Clear(); doomed.Clear(); touching.Clear(); seen.Clear();
        }

        internal static List<T> Live<T>() where T : Component
        {
            var list = new List<T>();
            foreach (var g in objects)
                if (g.activeInHierarchy)
                    foreach (var c in g.components) if (c is T t && !(c is Behaviour b && !b.enabled)) list.Add(t);
            return list;
        }

        static void Broadcast(string method)
        {
            foreach (var m in Live<MonoBehaviour>()) if (m.live && m.started) Call(m, method);
        }

        /// <summary>Brings a behaviour in line with its object's state: Awake once when first
        /// active, then OnEnable or OnDisable when it goes live or stops.</summary>
        internal static void Sync(Component c)
        {
            if (building || c.owner.asset || !(c is MonoBehaviour m) || m.destroyed) return;
            bool active = m.owner.activeInHierarchy;
            if (active && !m.awoken) { m.awoken = true; Call(m, "Awake"); }
            bool on = active && m.enabled;
            if (on != m.live) { m.live = on; Call(m, on ? "OnEnable" : "OnDisable"); }
        }

        internal static void SyncTree(GameObject g)
        {
            foreach (var c in g.components.ToArray()) Sync(c);
            foreach (var t in g.transform.children.ToArray()) SyncTree(t.gameObject);
        }

        internal static void Destroy(Object obj, float t)
        {
            // Anything but a GameObject is ignored, so destroying a component does nothing in this
            // stub. Unity removes the component.
            if (obj is GameObject g) doomed.Add((g, time + t));
        }

        /// <summary>
        /// Destroyed behaviours get OnDisable only. Unity also sends OnDestroy.
        /// </summary>
        static void Kill(GameObject g)
        {
            if (g.destroyed) return;
            foreach (var t in g.transform.children.ToArray()) Kill(t.gameObject);
            foreach (var c in g.components.ToArray())
                if (c is MonoBehaviour m && m.live) { m.live = false; Call(m, "OnDisable"); }
            foreach (var c in g.components) c.destroyed = true;
            g.destroyed = true;
            objects.Remove(g);
            g.transform.parent?.children.Remove(g.transform);
        }

        internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            bool was = building;
            building = true;
            var copy = CopyTree(original, null, map);
            building = was;
            foreach (var pair in map)
            {
                if (!(pair.Value is Component k) || k is Transform) continue;
                for (var type = k.GetType(); type != typeof(Object); type = type.BaseType)
                    foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(k) is Object o && map.TryGetValue(o, out var n)) f.SetValue(k, n);
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            SyncTree(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject g, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(g.name) { tag = g.tag, active = g.active };
            map[g] = copy;
            map[g.transform] = copy.transform;
            copy.transform.localPosition = g.transform.localPosition;
            copy.transform.localRotation = g.transform.localRotation;
            copy.transform.localScale = g.transform.localScale;
            if (parent) copy.transform.SetParent(parent);
            foreach (var c in g.components)
            {
                if (c is Transform) continue;
                var k = (Component)c.Copy();
                if (k is MonoBehaviour m) m.awoken = m.live = m.started = false;
                copy.Attach(k);
                map[c] = k;
            }
            foreach (var t in g.transform.children) CopyTree(t.gameObject, copy.transform, map);
            return copy;
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            if (Advance(c)) routines.Add(c);
            return c;
        }

        static bool Advance(Coroutine c)
        {
            try { if (!c.routine.MoveNext()) return false; }
            catch (Exception e) { Fail(e); return false; }
            c.frame = frame;
            c.wake = c.routine.Current is WaitForSeconds w ? time + w.seconds : 0;
            return true;
        }

        /// <summary>Stops the owner's coroutines made by the iterator method of that name.</summary>
        internal static void StopRoutines(MonoBehaviour owner, string method) =>
            routines.RemoveAll(c => ReferenceEquals(c.owner, owner) && c.routine.GetType().Name.StartsWith("<" + method + ">"));

        internal static void Later(MonoBehaviour owner, string method, float delay) => invokes.Add((owner, method, time + delay));

        static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = Array.Find(t.GetMethods(flags), x => x.Name == name && x.GetParameters().Length <= 1);
            return methods[(type, name)] = m;
        }

        /// <summary>Calls the method of that name, if the component has one, as Unity's messages do.</summary>
        internal static bool Call(Component c, string method, object arg = null)
        {
            var m = Method(c.GetType(), method);
            if (m == null) return false;
            try { m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Fail(e.InnerException); }
            return true;
        }

        internal static bool Send(GameObject g, string method, object arg)
        {
            bool received = false;
            foreach (var c in g.components.ToArray()) if (c is MonoBehaviour && !c.destroyed) received |= Call(c, method, arg);
            return received;
        }

        internal static void Require(bool received, string method, SendMessageOptions options)
        {
            if (!received && options == SendMessageOptions.RequireReceiver) Debug.Log("SendMessage " + method + " has no receiver!");
        }

        static void Fail(Exception e)
        {
            Errors++;
            Log(e.GetType().Name + ": " + e.Message + " " + e.StackTrace);
        }

        /// <summary>Trigger messages for overlapping colliders where one is a trigger, sent to each
        /// collider's object and to its Rigidbody's object.</summary>
        static void Triggers()
        {
            var cols = Live<Collider>();
            var bodies = cols.ConvertAll(c => c.attachedRigidbody);
            var now = new Dictionary<long, Contact>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    // Trigger messages are sent here even when neither collider has a Rigidbody.
                    // Unity sends none unless at least one of the pair has one.
                    if ((a.isTrigger || b.isTrigger) && (bodies[i] is null || !ReferenceEquals(bodies[i], bodies[j])) && a.Overlaps(b))
                        now[a.id < b.id ? ((long)a.id << 32) | (uint)b.id : ((long)b.id << 32) | (uint)a.id] = new Contact(a, bodies[i], b, bodies[j]);
                }
            foreach (var p in now) p.Value.Tell(touching.ContainsKey(p.Key) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var p in touching) if (!now.ContainsKey(p.Key) && p.Value.a && p.Value.b) p.Value.Tell("OnTriggerExit");
            touching = now;
        }

        /// <summary>Two overlapping colliders, each with the Rigidbody it is attached to.</summary>
        readonly struct Contact
        {
            internal readonly Collider a, b;
            readonly Rigidbody bodyA, bodyB;

            internal Contact(Collider a, Rigidbody bodyA, Collider b, Rigidbody bodyB) { this.a = a; this.bodyA = bodyA; this.b = b; this.bodyB = bodyB; }

            internal void Tell(string message)
            {
                Tell(message, a, bodyA, b);
                Tell(message, b, bodyB, a);
            }

            static void Tell(string message, Collider self, Rigidbody body, Collider other)
            {
                Send(self.gameObject, message, other);
                if (body && !ReferenceEquals(body.gameObject, self.gameObject)) Send(body.gameObject, message, other);
            }
        }

        static void Visibility()
        {
            // Visibility is judged only by Camera.main and the object's position. Unity uses the
            // renderer's bounds and any camera, including the editor's.
            var cam = Camera.main;
            foreach (var g in objects.ToArray())
            {
                var r = g.GetComponent<Renderer>();
                if (r is null || !g.activeInHierarchy) continue;
                bool visible = r.enabled && cam && cam.Sees(g.transform.position);
                if (visible == seen.Contains(r)) continue;
                if (visible) seen.Add(r); else seen.Remove(r);
                Send(g, visible ? "OnBecameVisible" : "OnBecameInvisible", null);
            }
        }
    }
}
