// Stand-in for Unity's scene files and prefab assets: a scene holds the objects its host's scene map names; what a scene or prefab would hold beyond them stands blank.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    // One scene as the host's scene map gives it: the scene names it stands for, and its objects by
    // name or path ("A/B" is B under A), each with the behaviours that the code takes from it.
    public sealed class SceneContent
    {
        public readonly string[] Names;
        readonly List<(string path, Type[] behaviours, List<Action<GameObject>> values)> m_Objects = new List<(string, Type[], List<Action<GameObject>>)>();
        readonly List<(Action<GameObject> hide, int index)> m_Hidden = new List<(Action<GameObject>, int)>();

        public SceneContent(params string[] names) { Names = names; }

        public SceneContent Add(string path, params Type[] behaviours)
        {
            m_Objects.Add((path, behaviours, new List<Action<GameObject>>()));
            return this;
        }

        // An inspector value that the scene sets on the last added object's behaviour T, once all the
        // scene's objects are there (GameObject.Find finds them) and before the blanks and Awake.
        public SceneContent Set<T>(Action<T> value) where T : Component
        {
            m_Objects[m_Objects.Count - 1].values.Add(go => value((T)go.Existing(typeof(T))));
            return this;
        }

        // References of the last added object's behaviour T that stand inactive in the scene: parts
        // the code shows (SetActive(true)) when it needs them.
        public SceneContent Inactive<T>(params string[] fields) where T : Component
        {
            m_Hidden.Add((go =>
            {
                var c = go.Existing(typeof(T));
                foreach (var f in fields)
                {
                    var v = typeof(T).GetField(f, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(c);
                    (v as GameObject ?? (v as Component)?.gameObject).m_ActiveSelf = false;
                }
            }, m_Objects.Count - 1));
            return this;
        }

        // While a scene is built, the behaviours added to it wait for the scene's first Awake.
        internal static bool s_Building;

        // Builds the scene: every object is there, with its behaviours and their references filled,
        // before the first Awake. Gives the first object.
        internal GameObject Build()
        {
            var made = new Dictionary<string, GameObject>();
            var roots = new List<GameObject>();
            var placed = new List<Component>();
            foreach (var o in m_Objects)
            {
                GameObject go = null;
                string path = "";
                foreach (var part in o.path.Split('/'))
                {
                    path = path.Length == 0 ? part : path + "/" + part;
                    if (!made.TryGetValue(path, out var next))
                    {
                        made[path] = next = GameObject.Asset(part);
                        next.m_Mapped = true;
                        if (go == null) roots.Add(next); else next.transform.SetParent(go.transform, false);
                    }
                    go = next;
                }
                foreach (var t in o.behaviours) placed.Add(go.Existing(t) ?? go.AddComponent(t));
            }
            foreach (var r in roots) r.Register(false);
            s_Building = true;
            Blank.s_Scene = placed;
            try
            {
                foreach (var o in m_Objects)
                    foreach (var value in o.values) value(made[o.path]);
                foreach (var c in placed) Blank.Fill(c);
                foreach (var h in m_Hidden) h.hide(made[m_Objects[h.index].path]);
            }
            finally { Blank.s_Scene = null; s_Building = false; }
            foreach (var r in roots) if (r.activeInHierarchy) GameObject.Activated(r);
            return roots.FirstOrDefault();
        }
    }

    // Blank content: where a scene or prefab would have set a behaviour's inspector references,
    // blank placeholders stand, and a component that the code takes from blank content is there.
    internal static class Blank
    {
        // The behaviours of the scene being built: a reference of such a type is the scene's own.
        internal static List<Component> s_Scene;
        // The blank behaviours being filled, outermost first: a reference back to one is that one.
        static readonly List<Component> s_Filling = new List<Component>();

        static bool CanAdd(Type type) =>
            typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && type != typeof(Transform)
            && type != typeof(Component) && type != typeof(Behaviour) && type != typeof(MonoBehaviour);

        internal static Component Component(GameObject go, Type type) =>
            go.m_Blank && !go.m_Destroyed && CanAdd(type) ? go.AddComponent(type, true) : null;

        // Each public or [SerializeField] reference left null gets a blank: a child object named as
        // the field (or the child of that name already there), a blank asset, an empty list. An
        // array the class sizes itself holds that many. A field that the code sets (outside
        // constructors) is the game's own state, not the scene's, and stays as the code leaves it.
        internal static void Fill(Component behaviour)
        {
            if (!(behaviour is MonoBehaviour) || s_Filling.Contains(behaviour)) return;
            s_Filling.Add(behaviour);
            try
            {
                for (Type t = behaviour.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                        if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || SetBy(t.Module).Contains(f.MetadataToken)) continue;
                        Type ft = f.FieldType;
                        object value = f.GetValue(behaviour);
                        // (Unity serializes no array of more than one dimension: those stay as the class made them.)
                        if (ft.IsArray && ft.GetArrayRank() == 1 && typeof(Object).IsAssignableFrom(ft.GetElementType()))
                        {
                            var arr = (Array)value ?? Array.CreateInstance(ft.GetElementType(), 0);
                            for (int i = 0; i < arr.Length; i++)
                                if (arr.GetValue(i) == null) arr.SetValue(Placeholder(ft.GetElementType(), f.Name + i, behaviour.transform), i);
                            value = arr;
                        }
                        else if (value != null) continue;
                        else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && typeof(Object).IsAssignableFrom(ft.GetGenericArguments()[0])) value = Activator.CreateInstance(ft);
                        else value = Placeholder(ft, f.Name, behaviour.transform);
                        if (value != null) f.SetValue(behaviour, value);
                    }
            }
            finally { s_Filling.Remove(behaviour); }
        }

        static readonly Dictionary<Module, HashSet<int>> s_SetBy = new Dictionary<Module, HashSet<int>>();

        // The fields that the methods of a module (lambdas and coroutines too, constructors aside) store to.
        static HashSet<int> SetBy(Module module)
        {
            if (s_SetBy.TryGetValue(module, out var set)) return set;
            set = new HashSet<int>();
            foreach (var t in module.GetTypes())
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    byte[] il = m.GetMethodBody()?.GetILAsByteArray();
                    if (il == null) continue;
                    for (int i = 0; i + 4 < il.Length; i++)
                        if (il[i] == 0x7D) set.Add(BitConverter.ToInt32(il, i + 1)); // stfld <field token>
                }
            return s_SetBy[module] = set;
        }

        // A blank child, in the scene when its parent is.
        internal static Transform Child(Transform parent, string name)
        {
            var child = GameObject.Asset(name);
            child.transform.SetParent(parent, false);
            if (parent.gameObject.m_Registered) child.Register(false);
            return child.transform;
        }

        static object Placeholder(Type type, string name, Transform parent)
        {
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                if (type != typeof(GameObject) && type != typeof(Transform))
                {
                    var own = s_Scene?.FirstOrDefault(type.IsInstanceOfType) ?? s_Filling.LastOrDefault(type.IsInstanceOfType);
                    if (own != null) return own;
                    if (!CanAdd(type)) return null;
                }
                var child = parent.Find(name)?.gameObject ?? Child(parent, name).gameObject;
                return type == typeof(GameObject) ? child : type == typeof(Transform) ? child.transform : (object)child.GetComponent(type);
            }
            return typeof(Object).IsAssignableFrom(type) && !type.IsAbstract ? Resources.Placeholder(type, name) : null;
        }
    }
}
