// Stand-in for the Unity engine (UnityEngine): the host-facing loop, the lifecycle, Instantiate/Destroy and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal static int frameCount;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        static List<Component> held;
        static bool inFrame;
        static string pendingScene;

        public static string ResourcesRoot = Path.Combine(Environment.CurrentDirectory, "Assets", "Resources");

        // Raised once a frame with the unscaled frame time.
        public static event Action<float> Ticking;
        public static event Action Resetting;

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        public static void RegisterResource(string path, Object asset) => resources[path] = asset;

        // A GameObject kept outside the scene: nothing on it runs.
        public static GameObject NewPrefab(string name)
        {
            GameObject g = new GameObject(name);
            g.prefab = true;
            return g;
        }

        public static List<GameObject> Roots() => objects.FindAll(g => g.transform.parent == null && !g.prefab);

        // 1) Start 2) Rigidbody 3) Update 4) coroutines 5) Ticking 6) pending scene load.
        public static void Frame(float seconds)
        {
            frameCount++;
            Time.Advance(seconds);
            inFrame = true;
            try
            {
                bool any = true;
                for (int pass = 0; any && pass < 100; pass++)
                {
                    any = false;
                    foreach (MonoBehaviour m in Behaviours())
                    {
                        if (m.live && !m.started && !m.destroyed)
                        {
                            m.started = any = true;
                            Call(m, "Start");
                        }
                    }
                }
                foreach (GameObject g in objects.ToArray())
                {
                    // Moves the body by its velocity times the frame's deltaTime once a frame,
                    // with no gravity, drag or collisions, unlike Unity's physics engine, which
                    // steps rigidbodies in fixed time steps.
                    Rigidbody body = g.GetComponent<Rigidbody>();
                    if (body != null && Running(g))
                        g.transform.position += body.velocity * Time.deltaTime;
                }
                foreach (MonoBehaviour m in Behaviours())
                    if (m.live && m.started && !m.destroyed)
                        Call(m, "Update");
                foreach (Coroutine c in coroutines.ToArray())
                    c.Tick(Time.deltaTime);
                if (Ticking != null)
                    foreach (Action<float> handler in Ticking.GetInvocationList())
                        Guard(() => handler(seconds));
                string scene = pendingScene;
                pendingScene = null;
                if (scene != null)
                    Load(scene);
            }
            finally
            {
                inFrame = false;
            }
        }

        public static void Reset()
        {
            held = null;
            pendingScene = null;
            foreach (GameObject g in objects.ToArray())
                if (g.transform.parent == null)
                    Destroy(g);
            objects.Clear();
            coroutines.Clear();
            Time.Reset();
            scenes.Clear();
            resources.Clear();
            Resources.Clear();
            PlayerPrefs.Forget();
            AndroidJavaObject.Calls.Clear();
            AudioSource.Played.Clear();
            if (Resetting != null)
                foreach (Action handler in Resetting.GetInvocationList())
                    Guard(handler);
        }

        internal static void LoadScene(string name)
        {
            if (inFrame)
                pendingScene = name;
            else
                Load(name);
        }

        // Destroys the roots not kept, builds the scene with lifecycle calls held back, then Awake all, then OnEnable all.
        static void Load(string name)
        {
            Action build;
            if (!scenes.TryGetValue(name, out build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded: no builder is registered for it");
                return;
            }
            foreach (GameObject g in Roots())
                if (!g.keep)
                    Destroy(g);
            List<Component> created = held = new List<Component>();
            try
            {
                build();
            }
            finally
            {
                held = null;
            }
            Activate(created);
        }

        // Active in hierarchy and in the scene (not under a prefab).
        internal static bool Running(GameObject g)
        {
            if (g == null || !g.activeInHierarchy)
                return false;
            Transform t = g.transform;
            while (t.parent != null)
                t = t.parent;
            return !t.gameObject.prefab;
        }

        // Brings components in line with their object's state: Awake for all that newly run, then OnEnable/OnDisable.
        internal static void Activate(List<Component> list)
        {
            if (held != null)
            {
                held.AddRange(list);
                return;
            }
            foreach (Component c in list)
            {
                if (!c.destroyed && !c.awoken && Running(c.gameObject))
                {
                    c.awoken = true;
                    Call(c, "Awake");
                }
            }
            foreach (Component c in list)
            {
                if (c.destroyed)
                    continue;
                bool running = Running(c.gameObject);
                bool wanted = running && c.awoken && (!(c is Behaviour) || ((Behaviour)c).enabled);
                if (wanted != c.live)
                {
                    c.live = wanted;
                    Call(c, wanted ? "OnEnable" : "OnDisable");
                }
                if (!running && c is MonoBehaviour)
                    ((MonoBehaviour)c).StopAllCoroutines();
            }
        }

        // A GameObject goes with its whole hierarchy; a component alone.
        internal static void Destroy(Object obj)
        {
            GameObject g = obj as GameObject;
            Component comp = obj as Component;
            if (!obj)
                return;
            if (g != null)
            {
                List<GameObject> tree = Tree(g);
                foreach (Component c in Components(tree))
                    Retire(c);
                foreach (GameObject dead in tree)
                {
                    foreach (Component c in dead.components)
                        Kill(c);
                    dead.destroyed = true;
                    objects.Remove(dead);
                }
                g.transform.Link(null);
            }
            else if (comp is Transform)
                Debug.LogError("Destroying the transform component is not allowed.");
            else if (comp != null)
            {
                Retire(comp);
                Kill(comp);
                comp.gameObject.components.Remove(comp);
            }
            else
                obj.destroyed = true;
        }

        static void Retire(Component c)
        {
            if (c.live)
            {
                c.live = false;
                Call(c, "OnDisable");
            }
            if (c.awoken)
            {
                c.awoken = false;
                Call(c, "OnDestroy");
            }
        }

        static void Kill(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour)
                ((MonoBehaviour)c).StopAllCoroutines();
        }

        // Deep copy of the original's GameObject hierarchy; fields pointing inside it are re-pointed to the copies.
        internal static Object Copy(Object original, Transform parent)
        {
            GameObject src = original is Component ? ((Component)original).gameObject : original as GameObject;
            if (!original || src == null)
                throw new ArgumentException("Instantiate needs a live GameObject or Component");
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<Component> comps = new List<Component>();
            GameObject copy = CopyTree(src, map, comps);
            copy.name = src.name + "(Clone)";
            if (parent != null)
                copy.transform.Link(parent);
            else
            {
                copy.transform.localPosition = src.transform.position;
                copy.transform.localEulerAngles = src.transform.eulerAngles;
                copy.transform.localScale = src.transform.lossyScale;
            }
            foreach (Component c in comps)
                Repoint(c, map);
            Activate(comps);
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map, List<Component> comps)
        {
            GameObject g = new GameObject(src.name);
            g.tag = src.tag;
            g.active = src.activeSelf;
            g.transform.localPosition = src.transform.localPosition;
            g.transform.localEulerAngles = src.transform.localEulerAngles;
            g.transform.localScale = src.transform.localScale;
            map[src] = g;
            map[src.transform] = g.transform;
            foreach (Component c in src.components)
            {
                if (c is Transform)
                    continue;
                Component copy = (Component)c.Clone();
                copy.Copied(g);
                g.components.Add(copy);
                map[c] = copy;
                comps.Add(copy);
            }
            foreach (Transform child in src.transform)
                CopyTree(child.gameObject, map, comps).transform.Link(g.transform);
            return g;
        }

        static void Repoint(Component c, Dictionary<Object, Object> map)
        {
            // Re-points every instance field, private and non-serialized ones too, whereas Unity's
            // Instantiate copies and remaps only serialized fields.
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            Object target;
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(flags))
                    if (f.GetValue(c) is Object && map.TryGetValue((Object)f.GetValue(c), out target))
                        f.SetValue(c, target);
        }

        // The object and all its descendants, parents first.
        internal static List<GameObject> Tree(GameObject g)
        {
            List<GameObject> list = new List<GameObject> { g };
            foreach (Transform child in g.transform)
                list.AddRange(Tree(child.gameObject));
            return list;
        }

        internal static List<Component> Components(List<GameObject> tree)
        {
            List<Component> list = new List<Component>();
            foreach (GameObject g in tree)
                list.AddRange(g.components);
            return list;
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject g in objects)
                foreach (Component c in g.components)
                    if (c is MonoBehaviour)
                        list.Add((MonoBehaviour)c);
            return list;
        }

        // Calls a lifecycle method by name (private too); an exception is logged and the loop goes on.
        internal static void Call(Component c, string method)
        {
            MonoBehaviour m = c as MonoBehaviour;
            MethodInfo info = m != null ? FindMethod(c.GetType(), method) : null;
            if (info == null)
                return;
            try
            {
                IEnumerator routine = info.Invoke(c, null) as IEnumerator;
                if (routine != null)
                    m.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        // A parameterless instance method of that name, private too, anywhere in the type hierarchy.
        internal static MethodInfo FindMethod(Type type, string name)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            Dictionary<string, MethodInfo> byName;
            MethodInfo info;
            if (!methods.TryGetValue(type, out byName))
                methods[type] = byName = new Dictionary<string, MethodInfo>();
            if (byName.TryGetValue(name, out info))
                return info;
            for (Type t = type; t != null && info == null; t = t.BaseType)
                info = t.GetMethod(name, flags, null, Type.EmptyTypes, null);
            return byName[name] = info;
        }

        static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Builds the scene from the delegate registered under that name through
        /// Engine.RegisterScene, instead of loading a scene asset from the build settings as Unity
        /// does.
        /// </summary>
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
    }
}
