// Stand-in for UnityEngine.Object, GameObject, Component and Behaviour: the object model of the
// engine (names, active state, tags, components by type or type name, Unity's destroyed-object
// `== null`, Instantiate, Destroy, Find, SendMessage). The frame loop lives in Loop.cs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objName = "";
        public virtual string name { get => objName; set => objName = value; }

        // Unity's overloaded equality: a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => ReferenceEquals(this, o) || (o == null && destroyed);
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static Object Instantiate(Object original) => Cloner.Clone(original, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Clone(original, position, rotation);
        public static void Destroy(Object obj) => Loop.Destroy(obj, 0);
        public static void Destroy(Object obj, float t) => Loop.Destroy(obj, t);
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            // A child object marks its root as kept, with no warning; Unity's DontDestroyOnLoad
            // only works on root objects and warns when given anything else.
            if (go != null) go.transform.root.gameObject.keep = true;
        }
        public static Object[] FindObjectsOfType(Type type)
        {
            var r = new List<Object>();
            foreach (var go in Loop.objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) r.Add(go);
                else r.AddRange(go.comps.Where(type.IsInstanceOfType));
            }
            return r.ToArray();
        }
        internal virtual Object CloneAsset() { var o = (Object)MemberwiseClone(); o.destroyed = false; return o; }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal bool self = true, keep, prefab;
        /// <summary>
        /// Any string is accepted as a tag here, while Unity throws when a tag that is not defined
        /// in the project is assigned.
        /// </summary>
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { go = this };
            comps.Add(transform);
            Loop.objects.Add(this);
        }

        public bool activeSelf => self;
        public bool activeInHierarchy => self && !destroyed && (transform.parent == null ? !prefab : transform.parent.gameObject.activeInHierarchy);
        public bool active { get => activeInHierarchy; set => SetActive(value); }
        public void SetActive(bool value)
        {
            if (self == value) return;
            self = value;
            Loop.SyncTree(this);
        }

        public Component AddComponent(Type type)
        {
            // As in Unity, [RequireComponent] types missing from the object are added first.
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.type) == null) AddComponent(r.type);
            var c = AddRaw(type);
            if (c is MonoBehaviour mb) Loop.Sync(mb);
            return c;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(string className) => AddComponent(Loop.FindType(className));
        internal Component AddRaw(Type type)
        {
            if (type == null || !typeof(Component).IsAssignableFrom(type)) throw new ArgumentException("Not a component type: " + type);
            var c = (Component)Activator.CreateInstance(type);
            c.go = this;
            comps.Add(c);
            Loop.Added(c);
            return c;
        }

        IEnumerable<Component> Live => comps.Where(c => !c.destroyed);
        public Component GetComponent(Type type) => Live.FirstOrDefault(type.IsInstanceOfType);
        public T GetComponent<T>() => Live.OfType<T>().FirstOrDefault();
        public Component GetComponent(string type) => Live.FirstOrDefault(c => Loop.IsNamed(c.GetType(), type));
        public T[] GetComponents<T>() => Live.OfType<T>().ToArray();
        public Component[] GetComponents(Type type) => Live.Where(type.IsInstanceOfType).ToArray();
        internal IEnumerable<GameObject> Tree(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (var t in transform.kids.ToArray())
                foreach (var g in t.gameObject.Tree(includeInactive)) yield return g;
        }
        public T GetComponentInChildren<T>() => Tree(false).SelectMany(g => g.GetComponents<T>()).FirstOrDefault();
        public Component GetComponentInChildren(Type type) => Tree(false).Select(g => g.GetComponent(type)).FirstOrDefault(c => c != null);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Tree(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray();

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!Loop.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver on " + name + "!");
        }
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

        // Only active scene objects are found; a path "A/B/C" starts at a root object.
        public static GameObject Find(string name)
        {
            if (name.Contains('/'))
            {
                var path = name.TrimStart('/');
                int i = path.IndexOf('/');
                foreach (var go in Loop.objects.ToArray())
                    if (go.transform.parent == null && go.name == path.Substring(0, i) && go.activeInHierarchy)
                    {
                        var t = go.transform.Find(path.Substring(i + 1));
                        if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                    }
                return null;
            }
            return Loop.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
        /// <summary>
        /// A tag that no object uses gives null here, unlike Unity, which throws for a tag that is
        /// not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Loop.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);

        public Animation animation => GetComponent<Animation>();
        public Renderer renderer => GetComponent<Renderer>();
        public Collider collider => GetComponent<Collider>();
        public Light light => GetComponent<Light>();
        public Camera camera => GetComponent<Camera>();
        public GUIText guiText => GetComponent<GUIText>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public string tag { get => go.tag; set => go.tag = value; }

        public Component GetComponent(Type type) => go.GetComponent(type);
        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(string type) => go.GetComponent(type);
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => go.SendMessage(methodName, value, options);

        public Animation animation => go.animation;
        public Renderer renderer => go.renderer;
        public Collider collider => go.collider;
        public Light light => go.light;
        public Camera camera => go.camera;
        public GUIText guiText => go.guiText;
        public Rigidbody rigidbody => go.rigidbody;
    }

    public class Behaviour : Component
    {
        bool on = true;
        public bool enabled
        {
            get => on;
            set { if (on == value) return; on = value; if (this is MonoBehaviour mb) Loop.Sync(mb); }
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
