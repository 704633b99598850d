// Stand-in for the Unity engine (UnityEngine): objects, game objects, components, behaviours and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
#pragma warning disable 660, 661
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public Object()
        {
        }

        // A component's name is its GameObject's.
        public string name
        {
            get { return (object)Owner != null ? Owner.name : objectName; }
            set
            {
                if ((object)Owner != null)
                    Owner.name = value;
                else
                    objectName = value;
            }
        }

        GameObject Owner => this is Component ? ((Component)this).gameObject : null;

        // Alive: not null and not destroyed.
        public static implicit operator bool(Object o) => (object)o != null && !o.destroyed;

        public static bool operator ==(Object a, Object b) => !a || !b ? !a && !b : ReferenceEquals(a, b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Engine.Copy(original, parent);

        public static void Destroy(Object obj) => Engine.Destroy(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            // Unity applies DontDestroyOnLoad only to root GameObjects and warns otherwise; this
            // stub sets the keep flag on any object, parented or not.
            GameObject g = target is Component ? ((Component)target).gameObject : target as GameObject;
            if (g)
                g.keep = true;
        }

        internal Object Clone() => (Object)MemberwiseClone();
    }
#pragma warning restore 660, 661

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool prefab;
        internal bool keep;
        internal bool active = true;
        readonly Transform trans = new Transform();

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            tag = "Untagged";
            trans.Attach(this);
            components.Add(trans);
            Engine.objects.Add(this);
        }

        public Transform transform => trans;
        public string tag { get; set; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (trans.parent == null || trans.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value || destroyed)
                return;
            active = value;
            Engine.Activate(Engine.Components(Engine.Tree(this)));
        }

        // First component assignable to T (interfaces too).
        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T)
                    return (T)(object)c;
            return default(T);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType);
            c.Attach(this);
            components.Add(c);
            Engine.Activate(new List<Component> { c });
            return c;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            foreach (GameObject g in Engine.Tree(this))
                if (includeInactive || g.activeInHierarchy)
                    foreach (Component c in g.components)
                        if (c is T)
                            found.Add((T)(object)c);
            return found.ToArray();
        }

        // Active objects only; "A/B" finds a B whose parent is A, a leading "/" asks for a root.
        public static GameObject Find(string name)
        {
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject root in Engine.Roots())
                foreach (GameObject g in Engine.Tree(root))
                    if (g.activeInHierarchy && Matches(g.transform, parts, name.StartsWith("/")))
                        return g;
            return null;
        }

        static bool Matches(Transform t, string[] parts, bool rooted)
        {
            for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
                if (t == null || t.name != parts[i])
                    return false;
            return !rooted || t == null;
        }
    }

    public class Component : Object
    {
        GameObject owner;
        internal bool awoken;
        internal bool live;
        internal bool started;

        public GameObject gameObject => owner;
        public Transform transform => owner.transform;

        public string tag
        {
            get { return owner.tag; }
            set { owner.tag = value; }
        }

        public T GetComponent<T>() => owner.GetComponent<T>();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => owner.GetComponentsInChildren<T>(includeInactive);

        internal void Attach(GameObject g) => owner = g;

        // A copy made by Instantiate starts on its new object with fresh engine state.
        internal virtual void Copied(GameObject g)
        {
            owner = g;
            destroyed = awoken = live = started = false;
        }
    }

    // Nothing disables a behaviour here.
    public class Behaviour : Component
    {
        /// <summary>
        /// Unity's Behaviour.enabled also has a setter; here it can only be read.
        /// </summary>
        public bool enabled => true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal List<Coroutine> routines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine) => Begin(routine, null);

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo method = Engine.FindMethod(GetType(), methodName);
            if (method != null)
                return Begin((IEnumerator)method.Invoke(this, null), methodName);
            Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
            return null;
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in routines.ToArray())
                if (c.method == methodName)
                    c.Stop();
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in routines.ToArray())
                c.Stop();
        }

        public static void print(object message) => Debug.Log(message);

        internal override void Copied(GameObject g)
        {
            base.Copied(g);
            routines = new List<Coroutine>();
        }

        Coroutine Begin(IEnumerator routine, string methodName)
        {
            if (routine == null)
                throw new ArgumentNullException("routine");
            if (destroyed || !Engine.Running(gameObject))
            {
                Debug.LogWarning("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(this, routine, methodName);
            routines.Add(co);
            Engine.coroutines.Add(co);
            co.Step();
            return co;
        }
    }

    public sealed class Coroutine
    {
        internal readonly string method;
        readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        readonly int frame = Engine.frameCount;
        float wait;
        bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            this.owner = owner;
            this.method = method;
            stack.Push(routine);
        }

        internal void Stop()
        {
            done = true;
            owner.routines.Remove(this);
            Engine.coroutines.Remove(this);
        }

        // Once a frame; one started during this frame waits for the next.
        internal void Tick(float deltaTime)
        {
            if (done || frame == Engine.frameCount)
                return;
            if (owner.destroyed || !Engine.Running(owner.gameObject))
            {
                Stop();
                return;
            }
            wait -= deltaTime;
            if (wait <= 1e-4f)
                Step();
        }

        // Runs to the next yield; a yielded IEnumerator runs as a sub-coroutine.
        internal void Step()
        {
            try
            {
                while (!done)
                {
                    IEnumerator top = stack.Peek();
                    if (!top.MoveNext())
                    {
                        stack.Pop();
                        if (stack.Count == 0)
                            Stop();
                    }
                    else if (top.Current is IEnumerator)
                        stack.Push((IEnumerator)top.Current);
                    else
                    {
                        // A yielded Coroutine is neither an IEnumerator nor a WaitForSeconds, so
                        // the caller resumes on the next frame here, whereas Unity waits until the
                        // yielded coroutine has finished.
                        wait = top.Current is WaitForSeconds ? ((WaitForSeconds)top.Current).seconds : 0f;
                        return;
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                Stop();
            }
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }
}
