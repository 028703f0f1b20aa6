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
        // A prefab's content (an asset loaded by the name), not a scene's.
        public bool Prefab;
        readonly List<(string path, Type[] behaviours, List<Action<GameObject>> values)> m_Objects = new List<(string, Type[], List<Action<GameObject>>)>();
        readonly List<(Action<GameObject> hide, int index)> m_Hidden = new List<(Action<GameObject>, int)>();
        readonly HashSet<string> m_Open = new HashSet<string>(), m_Plain = new HashSet<string>();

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

        // The last added object also holds any other child asked of it, as blank content does (a
        // panel whose parts the map doesn't name).
        public SceneContent Open()
        {
            m_Open.Add(m_Objects[m_Objects.Count - 1].path);
            return this;
        }

        // The last added object holds only the behaviours the map gives it: another asked of it is
        // null, as Unity gives it (a line that looks for one the scene never put there).
        public SceneContent Plain()
        {
            m_Plain.Add(m_Objects[m_Objects.Count - 1].path);
            return this;
        }

        // References of the last added object's behaviour T (or arrays of them) that stand inactive
        // in the scene: parts the code shows (SetActive(true)) when it needs them.
        public SceneContent Inactive<T>(params string[] fields) where T : Component
        {
            m_Hidden.Add((go =>
            {
                var c = go.Existing(typeof(T));
                foreach (var f in fields)
                {
                    var v = typeof(T).GetField(f, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(c);
                    foreach (var o in v is Array a ? a.Cast<object>() : new[] { v })
                        (o as GameObject ?? (o as Component)?.gameObject).m_ActiveSelf = false;
                }
            }, m_Objects.Count - 1));
            return this;
        }

        // While a scene is built, the behaviours added to it wait for the scene's first Awake.
        internal static bool s_Building;

        // Builds the scene: every object is there, with its behaviours and their references filled,
        // before the first Awake. Gives the first object. A prefab (an asset loaded by the name) is
        // built the same, out of the scene, and holds any other child asked of it.
        internal GameObject Build(bool prefab = false)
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
                        next.m_Mapped = !prefab && !m_Open.Contains(path);
                        next.m_Blank = !m_Plain.Contains(path);
                        if (go == null) roots.Add(next); else next.transform.SetParent(go.transform, false);
                    }
                    go = next;
                }
                foreach (var t in o.behaviours) placed.Add(go.Existing(t) ?? go.AddComponent(t));
            }
            if (!prefab) foreach (var r in roots) r.Register(false);
            var outer = (Blank.s_Scene, s_Building); // a prefab a scene's Set loads is built inside the scene's build
            s_Building = true;
            Blank.s_Scene = placed;
            try
            {
                foreach (var o in m_Objects)
                    foreach (var value in o.values) value(made[o.path]);
                foreach (var c in placed) Blank.Fill(c);
                foreach (var h in m_Hidden) h.hide(made[m_Objects[h.index].path]);
            }
            finally { (Blank.s_Scene, s_Building) = outer; }
            if (!prefab) foreach (var r in roots) if (r.activeInHierarchy) GameObject.Activated(r);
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
        // the field (or the child of that name already there), a blank asset, an empty list; any
        // other (one-dimensional) array is empty, never null, as Unity loads it. An array the class
        // (or the scene's map) sizes itself holds that many; an empty one the code reads at constant
        // indices holds as many as it reads, but on an object the scene's map names (whose arrays the
        // map sets). A field that the code sets (outside constructors) is the game's own state, not
        // the scene's, and stays as the code leaves it.
        internal static void Fill(Component behaviour)
        {
            if (!(behaviour is MonoBehaviour) || s_Filling.Contains(behaviour)) return;
            s_Modules.Add(behaviour.GetType().Module);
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
                            if (arr.Length == 0 && !behaviour.gameObject.m_Mapped && Indexed(t.Module).TryGetValue(f.MetadataToken, out int size))
                            {
                                var longer = Array.CreateInstance(ft.GetElementType(), size);
                                Array.Copy(arr, longer, arr.Length);
                                arr = longer;
                            }
                            for (int i = 0; i < arr.Length; i++)
                                if (arr.GetValue(i) == null) arr.SetValue(Placeholder(ft.GetElementType(), f.Name + i, behaviour.transform), i);
                            value = arr;
                        }
                        else if (value != null) continue;
                        else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && typeof(Object).IsAssignableFrom(ft.GetGenericArguments()[0])) value = Activator.CreateInstance(ft);
                        else if (ft.IsSZArray) value = Array.CreateInstance(ft.GetElementType(), 0);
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
            foreach (byte[] il in Bodies(module))
                for (int i = 0; i + 4 < il.Length; i++)
                    if (il[i] == 0x7D) set.Add(BitConverter.ToInt32(il, i + 1)); // stfld <field token>
            return s_SetBy[module] = set;
        }

        static readonly HashSet<Module> s_Modules = new HashSet<Module>();
        static readonly Dictionary<Module, HashSet<string>> s_Named = new Dictionary<Module, HashSet<string>>();

        // A name the game's code gives an object it makes itself (obj.name = "..."): no prefab holds it.
        internal static bool NamedByCode(string name)
        {
            foreach (var module in s_Modules.ToArray())
            {
                if (!s_Named.TryGetValue(module, out var names))
                {
                    s_Named[module] = names = new HashSet<string>();
                    foreach (byte[] il in Bodies(module))
                        for (int i = 0; i + 10 <= il.Length; i += OpSize(il, i))
                            if (il[i] == 0x72 && (il[i + 5] == 0x6F || il[i + 5] == 0x28) && IsNameSetter(module, BitConverter.ToInt32(il, i + 6))) // ldstr, then call set_name
                                names.Add(module.ResolveString(BitConverter.ToInt32(il, i + 1)));
                }
                if (names.Contains(name)) return true;
            }
            return false;
        }

        static bool IsNameSetter(Module module, int token)
        {
            try { var m = module.ResolveMethod(token); return m.Name == "set_name" && m.DeclaringType == typeof(Object); }
            catch (Exception) { return false; }
        }

        static readonly Dictionary<Module, Dictionary<int, int>> s_Indexed = new Dictionary<Module, Dictionary<int, int>>();

        // The length an inspector array needs for the code of a module to read it: the highest
        // constant index read from it (field[N], field[c ? 1 : 0], Helper(field, N)), plus one.
        static Dictionary<int, int> Indexed(Module module)
        {
            if (s_Indexed.TryGetValue(module, out var sizes)) return sizes;
            sizes = new Dictionary<int, int>();
            foreach (byte[] il in Bodies(module))
            {
                int field = 0, max = -1, steps = 0;
                for (int i = 0; i < il.Length; i += OpSize(il, i), steps++)
                {
                    byte op = il[i];
                    if (op == 0x7B && IsArray(module, BitConverter.ToInt32(il, i + 1))) { field = BitConverter.ToInt32(il, i + 1); max = -1; steps = 0; } // ldfld of an array
                    else if (field == 0 || steps > 8) field = 0;
                    else if (op >= 0x16 && op <= 0x1E) max = Math.Max(max, op - 0x16);                  // ldc.i4.N
                    else if (op == 0x1F) max = Math.Max(max, (sbyte)il[i + 1]);                          // ldc.i4.s
                    else if (op == 0x8F || op >= 0x90 && op <= 0x9A || op == 0xA3                       // ldelema, ldelem,
                        || op == 0x28 && TakesIndex(module, BitConverter.ToInt32(il, i + 1)))               // or a helper given (array, index)
                    {
                        if (max >= 0) sizes[field] = Math.Max(max + 1, sizes.TryGetValue(field, out int had) ? had : 0);
                        field = 0;
                    }
                }
            }
            return s_Indexed[module] = sizes;
        }

        // The IL of every method of a module (lambdas and coroutines too).
        static IEnumerable<byte[]> Bodies(Module module) =>
            module.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Select(m => m.GetMethodBody()?.GetILAsByteArray()).Where(il => il != null);

        static bool IsArray(Module module, int token)
        {
            try { return module.ResolveField(token).FieldType.IsArray; }
            catch (Exception) { return false; }
        }

        static bool TakesIndex(Module module, int token)
        {
            try
            {
                var p = module.ResolveMethod(token).GetParameters();
                return p.Length == 2 && p[0].ParameterType.IsArray && p[1].ParameterType == typeof(int);
            }
            catch (Exception) { return false; }
        }

        // The length of the IL instruction at i, its operand included.
        static int OpSize(byte[] il, int i)
        {
            byte op = il[i];
            if (op == 0xFE)
            {
                byte op2 = il[i + 1];
                return 2 + (op2 == 0x06 || op2 == 0x07 || op2 == 0x15 || op2 == 0x16 || op2 == 0x1C ? 4 : op2 >= 0x09 && op2 <= 0x0E ? 2 : op2 == 0x12 || op2 == 0x19 ? 1 : 0);
            }
            if (op == 0x45) return 5 + 4 * BitConverter.ToInt32(il, i + 1);                              // switch
            if (op >= 0x0E && op <= 0x13 || op == 0x1F || op >= 0x2B && op <= 0x37 || op == 0xDE) return 2;
            if (op == 0x21 || op == 0x23) return 9;
            if (op == 0x20 || op == 0x22 || op >= 0x27 && op <= 0x29 || op >= 0x38 && op <= 0x44 || op >= 0x6F && op <= 0x75 || op == 0x79
                || op >= 0x7B && op <= 0x81 || op == 0x8C || op == 0x8D || op == 0x8F || op >= 0xA3 && op <= 0xA5 || op == 0xC2 || op == 0xC6 || op == 0xD0 || op == 0xDD) return 5;
            return 1;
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
