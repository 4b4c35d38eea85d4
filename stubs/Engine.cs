// Stand-in for the Unity engine (namespace UnityEngine), not the engine itself: objects, components
// and a headless frame loop (Start, Update, coroutines, 2D trigger boxes, end-of-frame Destroy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool Alive(Object o) { return (object)o != null && !o.destroyed; }
        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) { return ReferenceEquals(a, b) || (!Alive(a) && !Alive(b)); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return this == (o as Object); }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Unlike Unity, which copies any Object, this stub casts to GameObject, so instantiating a
        /// component alone throws InvalidCastException.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = ((GameObject)original).Clone(map);
            // Fields that pointed into the original's hierarchy point at the clone's matching parts.
            foreach (Component c in map.Values.OfType<Component>())
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out Object m)) f.SetValue(c, m);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        public static void Destroy(Object obj) { if (Alive(obj)) Engine.doomed.Add(obj); }

        public static Object FindObjectOfType(Type type) { return Engine.Components().FirstOrDefault(type.IsInstanceOfType); }
        public static T FindObjectOfType<T>() where T : Object { return Engine.Components().OfType<T>().FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return Engine.Components().OfType<T>().ToArray(); }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        /// <summary>
        /// No Awake or OnEnable is ever sent in this stub, unlike Unity, which calls Awake as the
        /// component is added; the first message a script gets here is Start at the next Frame.
        /// </summary>
        public T AddComponent<T>() where T : Component, new() { return (T)Attach(new T()); }

        Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() where T : Component { return components.OfType<T>().ToArray(); }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (MonoBehaviour s in components.OfType<MonoBehaviour>().ToList())
            {
                MethodInfo m = Engine.Method(s.GetType(), methodName);
                if (m == null) continue;
                received = true;
                Engine.Invoke(s, m, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.objects.Where(g => g.tag == tag).ToArray(); }

        internal GameObject Clone(Dictionary<Object, Object> map)
        {
            var copy = new GameObject(name) { tag = tag };
            map[this] = copy;
            map[transform] = copy.transform;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            foreach (Component c in components.Where(c => !(c is Transform)))
            {
                Component cc = copy.Attach(c.Copy());
                map[c] = cc;
            }
            foreach (Transform child in transform.children.ToList())
                child.gameObject.Clone(map).transform.SetParent(copy.transform, false);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
        public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }

        internal Component Copy()
        {
            var c = (Component)MemberwiseClone();
            if (c is MonoBehaviour b) b.started = false;
            return c;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        // Runs the routine up to its first yield at once; the frame loop resumes it.
        public void StartCoroutine(IEnumerator routine) { Engine.Resume(new Engine.Routine { owner = this, body = routine }); }
    }

    public class Transform : Component
    {
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        // Setting the parent keeps the world position and rotation.
        public Transform parent { get { return _parent; } set { SetParent(value, true); } }

        internal void SetParent(Transform value, bool worldStays)
        {
            Vector3 p = position;
            Quaternion r = rotation;
            if (_parent != null) _parent.children.Remove(this);
            _parent = value;
            if (value != null) value.children.Add(this);
            if (worldStays) { position = p; rotation = r; }
        }

        public Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); } }

        public Quaternion rotation
        {
            get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
            set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.position + _parent.rotation * Vector3.Scale(_parent.lossyScale, localPosition); }
            set
            {
                if (_parent == null) { localPosition = value; return; }
                Vector3 p = Quaternion.Inverse(_parent.rotation) * (value - _parent.position), s = _parent.lossyScale;
                localPosition = new Vector3(p.x / s.x, p.y / s.y, p.z / s.z);
            }
        }

        public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }
    }

    /// <summary>The host's side of the engine: one call runs a frame of 1/60 s, one clears the scene.</summary>
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        static readonly List<Routine> routines = new List<Routine>();
        static HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static double now;

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double wake;
        }

        internal static IEnumerable<Component> Components() { return objects.SelectMany(g => g.components).ToList(); }

        /// <summary>
        /// Unlike Unity, this frame never sends FixedUpdate or LateUpdate.
        /// </summary>
        public static void Frame()
        {
            now += FrameTime;
            List<MonoBehaviour> scripts = Components().OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour s in scripts.Where(s => !s.started))
            {
                s.started = true;
                Call(s, "Start");
            }
            foreach (MonoBehaviour s in scripts) Call(s, "Update");
            foreach (Routine r in routines.ToList())
                if (now >= r.wake)
                {
                    routines.Remove(r);
                    Resume(r);
                }
            // Unlike Unity, any two overlapping BoxCollider2D boxes on different objects trigger,
            // with no Rigidbody2D or isTrigger needed, and OnTriggerStay2D is never sent.
            Triggers();
            Flush();
        }

        public static void Clear()
        {
            foreach (GameObject g in objects.ToList()) Object.Destroy(g);
            Flush();
            routines.Clear();
            contacts.Clear();
            now = 0;
        }

        internal static void Resume(Routine r)
        {
            try
            {
                if (!r.body.MoveNext()) return;
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
                return;
            }
            WaitForSeconds w = r.body.Current as WaitForSeconds;
            r.wake = now + (w != null ? w.seconds - 1e-6 : 1e-6);
            routines.Add(r);
        }

        // OnTriggerEnter2D / OnTriggerExit2D go to both objects when their world boxes start or stop overlapping.
        static void Triggers()
        {
            List<BoxCollider2D> boxes = Components().OfType<BoxCollider2D>().ToList();
            var current = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                    if (boxes[i].gameObject != boxes[j].gameObject && boxes[i].bounds.Overlaps2D(boxes[j].bounds))
                        current.Add((boxes[i], boxes[j]));
            foreach (var p in current.Where(p => !contacts.Contains(p)).ToList()) Touch(p, "OnTriggerEnter2D");
            foreach (var p in contacts.Where(p => !current.Contains(p)).ToList())
                if (p.Item1 != null && p.Item2 != null) Touch(p, "OnTriggerExit2D");
            contacts = current;
        }

        static void Touch((BoxCollider2D a, BoxCollider2D b) p, string message)
        {
            p.a.gameObject.SendMessage(message, p.b, SendMessageOptions.DontRequireReceiver);
            p.b.gameObject.SendMessage(message, p.a, SendMessageOptions.DontRequireReceiver);
        }

        static void Flush()
        {
            while (doomed.Count > 0)
            {
                List<Object> list = doomed.ToList();
                doomed.Clear();
                foreach (Object o in list) Kill(o);
            }
            routines.RemoveAll(r => r.owner == null);
        }

        static void Kill(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                foreach (Transform child in g.transform.children.ToList()) Kill(child.gameObject);
                foreach (Component c in g.components.ToList()) Kill(c);
                g.transform.SetParent(null, false);
                objects.Remove(g);
            }
            else if (o is Component c)
            {
                // Only OnDestroy is sent; Unity also sends OnDisable first to an enabled script.
                if (c is MonoBehaviour) Call(c, "OnDestroy");
                c.gameObject.components.Remove(c);
            }
            o.destroyed = true;
        }

        static void Call(Component c, string name)
        {
            MethodInfo m = Method(c.GetType(), name);
            if (m != null) Invoke(c, m, null);
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            MethodInfo m = null;
            for (Type t = type; m == null && t != null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            return methods[(type, name)] = m;
        }

        // As in Unity, an exception in a script is logged and the frame goes on.
        internal static void Invoke(object target, MethodInfo m, object[] args)
        {
            try
            {
                m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.ToString());
            }
        }
    }
}
