// Stand-in for Unity's Object, GameObject, Component and Behaviour: the object tree, components, active state, Instantiate/Destroy, messages.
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
        string m_Name = "";
        internal bool m_Destroyed;

        public virtual string name { get => m_Name; set => m_Name = value ?? ""; }

        static bool IsNull(Object o) => (object)o == null || o.m_Destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => o is Object x ? this == x : o == null && m_Destroyed;
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name + " (" + GetType().FullName + ")";

        // ---- Instantiate: a copy of the object tree with its components' serialized fields ----
        public static Object Instantiate(Object original) => Clone(original, null, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, null, position, rotation);
        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, null, null);

        internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                // A memberwise copy is shallow, so arrays, lists and nested objects end up shared
                // between the original and the copy. Unity's Instantiate gives the copy its own
                // serialized data.
                var copy = (Object)original.MemberwiseClone();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            GameObject root = GameObject.CopyStructure(src, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map);
            root.name = src.name + "(Clone)";
            root.transform.SetParent(parent, false);
            if (position.HasValue) root.transform.position = position.Value;
            if (rotation.HasValue) root.transform.rotation = rotation.Value;
            root.Register();
            return original is GameObject ? root : map[original];
        }

        static readonly HashSet<Type> s_EngineBases = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };

        // Unity copies what it serializes: public or [SerializeField] fields, not [NonSerialized], not delegates.
        static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth = 0)
        {
            for (Type t = from.GetType(); t != null && !s_EngineBases.Contains(t) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null && t.Assembly != typeof(Object).Assembly) continue;
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map, depth));
                }
            if (from is Behaviour b) ((Behaviour)to).m_Enabled = b.m_Enabled;
        }

        static readonly MethodInfo s_MemberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        static object Remap(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object uo) return map.TryGetValue(uo, out var r) ? r : v;
            if (depth > 8) return v;
            if (v is Array arr && arr.Rank == 1)
            {
                var c = (Array)arr.Clone();
                if (!arr.GetType().GetElementType().IsValueType)
                    for (int i = 0; i < c.Length; i++) c.SetValue(Remap(c.GetValue(i), map, depth + 1), i);
                return c;
            }
            Type vt = v.GetType();
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                var c = (IList)Activator.CreateInstance(vt);
                foreach (var e in (IList)v) c.Add(Remap(e, map, depth + 1));
                return c;
            }
            if (vt.IsClass && vt.IsDefined(typeof(SerializableAttribute), false) && vt != typeof(string) && vt.Assembly != typeof(object).Assembly)
            {
                object c = s_MemberwiseClone.Invoke(v, null);
                CopyFields(v, c, map, depth + 1);
                return c;
            }
            // Values of other types, such as a Dictionary or a class without [Serializable], are
            // handed over by reference, so the copy shares them with the original. Unity does not
            // serialize such fields, so its copy keeps whatever the new instance's initializer
            // set.
            return v;
        }

        // ---- Destroy ----
        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            PlayerLoop.QueueDestroy(obj, Time.time + t);
        }
        public static void DestroyImmediate(Object obj) => DestroyNow(obj);
        public static void DestroyObject(Object obj) => Destroy(obj, 0f);
        public HideFlags hideFlags { get; set; }

        internal static void DestroyNow(Object obj)
        {
            if (IsNull(obj)) return;
            if (obj is GameObject go) go.DestroyTree();
            else if (obj is Transform) Debug.LogError("Destroying the transform component is not allowed.");
            else if (obj is Component c && c.m_GameObject != null) c.m_GameObject.RemoveComponent(c);
            else obj.m_Destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.m_DontDestroyOnLoad = true;
        }

        // ---- Find ----
        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (var go in GameObject.s_All.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (var c in go.m_Components) if (type.IsInstanceOfType(c)) found.Add(c);
            }
            return found.ToArray();
        }
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> s_All = new List<GameObject>();
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true, m_DontDestroyOnLoad, m_Registered;
        // Blank content: an object of the host's scene map, a placeholder, a blank prefab or an instance of one.
        // A scene map object holds the children the map names; the others hold any child asked of them.
        internal bool m_Blank, m_Mapped;
        // Has been active in the hierarchy: the behaviours the asset held have woken.
        internal bool m_WasActive;
        Transform m_Transform;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }

        GameObject(string name, bool register)
        {
            this.name = name;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            if (register) Register();
        }

        // A blank prefab-like object outside the scene: no life cycle until it is instantiated or placed.
        internal static GameObject Asset(string name) => new GameObject(name, false) { m_Blank = true };

        // Puts the tree in the scene; with activate false its Awake waits (a scene's objects are all there before the first Awake).
        internal void Register(bool activate = true)
        {
            foreach (var go in SelfAndDescendants())
                if (!go.m_Registered) { go.m_Registered = true; s_All.Add(go); }
            if (activate && activeInHierarchy) Activated(this);
        }

        internal static GameObject CopyStructure(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, false) { tag = src.tag, layer = src.layer, m_ActiveSelf = src.m_ActiveSelf, m_Blank = src.m_Blank };
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.m_LocalPosition = src.transform.m_LocalPosition;
            go.transform.m_LocalRotation = src.transform.m_LocalRotation;
            go.transform.m_LocalScale = src.transform.m_LocalScale;
            foreach (var c in src.m_Components)
            {
                if (c is Transform) continue;
                var copy = go.CreateComponent(c.GetType());
                map[c] = copy;
            }
            foreach (Transform child in src.transform.m_Children)
            {
                var cc = CopyStructure(child.gameObject, map);
                cc.transform.m_Parent = go.transform;
                go.transform.m_Children.Add(cc.transform);
            }
            return go;
        }

        public Transform transform => m_Transform;
        public GameObject gameObject => this;
        /// <summary>
        /// Any string is accepted here. In Unity, setting a tag that is not defined in the tag
        /// manager throws.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// Any int is stored here. Unity accepts only layers 0 to 31 and logs an error for any
        /// other value.
        /// </summary>
        public int layer { get; set; }

        // ---- active state ----
        public bool activeSelf => m_ActiveSelf;
        public bool activeInHierarchy
        {
            get
            {
                for (var t = m_Transform; t != null; t = t.m_Parent)
                    if (!t.m_GameObject.m_ActiveSelf) return false;
                return !m_Destroyed;
            }
        }
        public bool active { get => m_ActiveSelf; set => SetActive(value); }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            bool before = activeInHierarchy;
            m_ActiveSelf = value;
            bool after = activeInHierarchy;
            if (!m_Registered || before == after) return;
            if (after) Activated(this); else Deactivated(this);
        }

        // Runs Awake/OnEnable on the components of a subtree that just became active in the hierarchy.
        internal static void Activated(GameObject go)
        {
            if (!go.m_ActiveSelf || go.m_Destroyed) return;
            go.m_WasActive = true;
            foreach (var c in go.m_Components.ToArray())
            {
                if (!go.activeInHierarchy) return;
                if (c is MonoBehaviour mb && !mb.m_Destroyed) mb.OnActivated();
            }
            foreach (var child in go.transform.m_Children.ToArray()) Activated(child.gameObject);
        }

        // Runs OnDisable on the components of a subtree that was active in the hierarchy (its root already set inactive).
        internal static void Deactivated(GameObject go)
        {
            foreach (var c in go.m_Components.ToArray())
                if (c is MonoBehaviour mb && !mb.m_Destroyed) mb.OnDeactivated();
            foreach (var child in go.transform.m_Children.ToArray())
                if (child.gameObject.m_ActiveSelf) Deactivated(child.gameObject);
        }

        internal IEnumerable<GameObject> SelfAndDescendants()
        {
            yield return this;
            foreach (var child in m_Transform.m_Children.ToArray())
                foreach (var g in child.gameObject.SelfAndDescendants()) yield return g;
        }

        internal void DestroyTree()
        {
            if (m_Destroyed) return;
            var tree = SelfAndDescendants().ToList();
            if (activeInHierarchy) Deactivated(this);
            m_Transform.SetParent(null, true);
            foreach (var go in tree)
            {
                foreach (var c in go.m_Components.ToArray())
                    if (c is MonoBehaviour mb) mb.OnDestroyed();
                foreach (var c in go.m_Components) c.m_Destroyed = true;
                go.m_Destroyed = true;
                s_All.Remove(go);
            }
        }

        // ---- components ----
        internal Component CreateComponent(Type type)
        {
            var outer = Component.s_Building;
            Component.s_Building = this;
            try
            {
                var c = (Component)Activator.CreateInstance(type, true);
                c.m_GameObject = this;
                m_Components.Add(c);
                return c;
            }
            finally { Component.s_Building = outer; }
        }

        public Component AddComponent(Type type) => AddComponent(type, false);

        // A blank component (blank content's own) gets its inspector references filled before its Awake.
        internal Component AddComponent(Type type, bool blank)
        {
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract) return null;
            if (type == typeof(Transform)) return null;
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (req.m_Type0 != null && Existing(req.m_Type0) == null) AddComponent(req.m_Type0, blank);
            var c = CreateComponent(type);
            if (blank) Blank.Fill(c);
            if (m_Registered && activeInHierarchy && !SceneContent.s_Building && c is MonoBehaviour mb) mb.OnActivated();
            // Blank content's component, asked of an object hidden since it woke: the asset's woke with it.
            else if (blank && m_WasActive && !activeInHierarchy && c is MonoBehaviour hidden) hidden.Awoken();
            return c;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        internal void RemoveComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (activeInHierarchy) mb.OnDeactivated();
                mb.OnDestroyed();
            }
            m_Components.Remove(c);
            c.m_Destroyed = true;
        }

        internal Component Existing(Type type) => m_Components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.m_Destroyed);
        // Blank content holds the component asked of it, blank; an object the code made keeps Unity's rule (null when missing).
        public Component GetComponent(Type type) => Existing(type) ?? Blank.Component(this, type);
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(string type) => m_Components.FirstOrDefault(c => c.GetType().Name == type && !c.m_Destroyed);
        public Component[] GetComponents(Type type) => m_Components.Where(c => type.IsInstanceOfType(c) && !c.m_Destroyed).ToArray();
        public T[] GetComponents<T>() => GetComponents(typeof(T)).Cast<T>().ToArray();

        internal IEnumerable<Component> InChildren(Type type, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            foreach (var c in GetComponents(type)) yield return c;
            foreach (var child in m_Transform.m_Children.ToArray())
                foreach (var c in child.gameObject.InChildren(type, includeInactive)) yield return c;
        }
        public Component GetComponentInChildren(Type type) => InChildren(type, false).FirstOrDefault() ?? Blank.Component(this, type);
        public T GetComponentInChildren<T>() => (T)(object)GetComponentInChildren(typeof(T));
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => InChildren(type, includeInactive).ToArray();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => InChildren(typeof(T), includeInactive).Cast<T>().ToArray();
        public Component GetComponentInParent(Type type)
        {
            for (var t = m_Transform; t != null; t = t.m_Parent)
            {
                if (!t.m_GameObject.activeInHierarchy) continue;
                var c = t.m_GameObject.Existing(type);
                if (c != null) return c;
            }
            return null;
        }
        public T GetComponentInParent<T>() => (T)(object)GetComponentInParent(typeof(T));

        // ---- find ----
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (name.Contains('/'))
            {
                string path = name.TrimStart('/');
                int slash = path.IndexOf('/');
                string first = slash < 0 ? path : path.Substring(0, slash);
                foreach (var go in s_All.ToArray())
                {
                    if (go.transform.m_Parent != null || go.name != first || !go.activeInHierarchy) continue;
                    if (slash < 0) return go;
                    var t = go.transform.Find(path.Substring(slash + 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                if (name.StartsWith("/")) return null;
                foreach (var go in s_All.ToArray())
                {
                    if (!go.activeInHierarchy) continue;
                    var t = go.transform.Find(path);
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            return s_All.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        // ---- messages: methods found by name, as Unity does ----
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!Deliver(methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool any = false;
            foreach (var go in SelfAndDescendants().ToList())
                if (go.activeInHierarchy) any |= go.Deliver(methodName, value);
            if (!any && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }
        public void BroadcastMessage(string methodName, SendMessageOptions options) => BroadcastMessage(methodName, null, options);

        internal bool Deliver(string methodName, object value)
        {
            if (m_Destroyed || !activeInHierarchy) return false;
            bool any = false;
            foreach (var c in m_Components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.m_Destroyed) continue;
                var m = LifeCycle.FindMessage(c.GetType(), methodName, value);
                if (m == null) continue;
                any = true;
                var args = m.GetParameters().Length == 0 ? null : new[] { value };
                var result = LifeCycle.Call(mb, m, args);
                if (result is IEnumerator e) mb.StartCoroutine(e);
            }
            return any;
        }
    }

    public class Component : Object
    {
        [ThreadStatic] internal static GameObject s_Building;
        internal GameObject m_GameObject;

        public Component() { m_GameObject = s_Building; }

        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject?.transform;
        public override string name { get => m_GameObject != null ? m_GameObject.name : base.name; set { if (m_GameObject != null) m_GameObject.name = value; else base.name = value; } }
        public string tag { get => m_GameObject.tag; set => m_GameObject.tag = value; }

        public Component GetComponent(Type type) => m_GameObject.GetComponent(type);
        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public Component GetComponent(string type) => m_GameObject.GetComponent(type);
        public Component[] GetComponents(Type type) => m_GameObject.GetComponents(type);
        public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();
        public Component GetComponentInChildren(Type type) => m_GameObject.GetComponentInChildren(type);
        public T GetComponentInChildren<T>() => m_GameObject.GetComponentInChildren<T>();
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => m_GameObject.GetComponentsInChildren(type, includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentsInChildren<T>(includeInactive);
        public Component GetComponentInParent(Type type) => m_GameObject.GetComponentInParent(type);
        public T GetComponentInParent<T>() => m_GameObject.GetComponentInParent<T>();

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => m_GameObject.SendMessage(methodName, value, options);
        public void SendMessage(string methodName, SendMessageOptions options) => m_GameObject.SendMessage(methodName, null, options);
        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => m_GameObject.BroadcastMessage(methodName, value, options);
        public void BroadcastMessage(string methodName, SendMessageOptions options) => m_GameObject.BroadcastMessage(methodName, null, options);

        // Unity 4 shortcuts to a component of the same object.
        public Renderer renderer => m_GameObject.GetComponent<Renderer>();
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;
        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (this is MonoBehaviour mb && m_GameObject != null && m_GameObject.m_Registered && m_GameObject.activeInHierarchy && !m_Destroyed)
                    mb.EnabledChanged();
            }
        }
        internal bool isActiveAndEnabled => m_Enabled && m_GameObject != null && m_GameObject.activeInHierarchy;
    }
}
