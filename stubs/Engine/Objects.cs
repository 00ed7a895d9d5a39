// Stand-in of the Unity engine (UnityEngine): Object, GameObject, Component, Behaviour, MonoBehaviour,
// SendMessage, Destroy at the end of the frame, Instantiate, Find and the attributes the scripts use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type[] types;
        public RequireComponent(Type t) { types = new[] { t }; }
        public RequireComponent(Type t, Type t2) { types = new[] { t, t2 }; }
    }


    public class Object
    {
        internal bool destroyed;
        string _name = "";
        public virtual string name { get { return _name; } set { _name = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => o is Object ob ? this == ob : ReferenceEquals(o, null) && destroyed;
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name;

        public static void Destroy(Object obj) => Destroy(obj, 0);
        public static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            Scene.destroyQueue.Add((obj, Time.time + t));
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            // Marks the root when a child is passed in; Unity keeps only root objects and just
            // warns for a child.
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }

        public static T Instantiate<T>(T original) where T : Object => InstantiateCore(original, null, null, false);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            InstantiateCore(original, position, rotation, true);

        static T InstantiateCore<T>(T original, Vector3? position, Quaternion? rotation, bool place) where T : Object
        {
            GameObject src = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = GameObject.CloneTree(src, null, map);
            copy.name = src.name + "(Clone)";
            if (place) { copy.transform.position = position.Value; copy.transform.rotation = rotation.Value; }
            GameObject.RemapFields(map);
            copy.ActivateTree();
            return (T)map[original];
        }

        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        public static Object[] FindObjectsOfType(Type type)
        {
            var list = new List<Object>();
            foreach (GameObject go in Scene.objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) list.Add(go);
                foreach (Component c in go.components) if (type.IsInstanceOfType(c) && !c.destroyed) list.Add(c);
            }
            return list.ToArray();
        }

        internal Object ShallowCopy() => (Object)MemberwiseClone();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keepOnLoad;
        bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; private set; }
        public GameObject gameObject => this;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Scene.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool CompareTag(string t) => tag == t;

        public void SetActive(bool value)
        {
            if (value == active) return;
            bool was = activeInHierarchy;
            active = value;
            bool now = activeInHierarchy;
            if (!was && now) ActivateTree();
            else if (was && !now) DeactivateTree();
        }

        /// <summary>Awake (once) and OnEnable for the behaviours that became active, children included.</summary>
        internal void ActivateTree()
        {
            if (!activeInHierarchy) return;
            foreach (Component c in components.ToArray())
                if (c is Behaviour b && !b.destroyed) b.Activated();
            foreach (Transform child in transform.children.ToArray()) child.gameObject.ActivateTree();
        }

        internal void DeactivateTree()
        {
            foreach (Component c in components.ToArray())
                if (c is Behaviour b && !b.destroyed) b.Deactivated();
            foreach (Transform child in transform.children.ToArray())
                if (child.gameObject.active) child.gameObject.DeactivateTree();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type t in rc.types)
                    if (GetComponent(t) == null) AddComponent(t);
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (c is Behaviour b && activeInHierarchy) b.Activated();
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        public T[] GetComponents<T>() => components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray();
        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default;
            object c = GetComponent(typeof(T));
            if (c != null) return (T)c;
            foreach (Transform child in transform.children)
            {
                T found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default;
        }
        public T GetComponentInParent<T>()
        {
            // Searches inactive parents too; Unity's GetComponentInParent without includeInactive
            // skips components on inactive objects.
            for (Transform t = transform; t != null; t = t.parent)
            {
                object c = t.gameObject.GetComponent(typeof(T));
                if (c != null) return (T)c;
            }
            return default;
        }

        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (destroyed || !activeInHierarchy) return;
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || c.destroyed) continue;
                MethodInfo m = Scene.FindMethod(c.GetType(), methodName, value);
                if (m == null) continue;
                received = true;
                try { Scene.Invoke(mb, m, value); }
                catch (Exception e) { Debug.LogException(e); }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError($"SendMessage {methodName} has no receiver! ({name})");
        }

        /// <summary>
        /// Matches the whole name only; Unity also accepts a path such as a/b through the
        /// hierarchy.
        /// </summary>
        public static GameObject Find(string name) =>
            Scene.objects.FirstOrDefault(g => !g.destroyed && g.name == name && g.activeInHierarchy);
        /// <summary>
        /// An undefined tag gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindWithTag(string tag) =>
            Scene.objects.FirstOrDefault(g => !g.destroyed && g.tag == tag && g.activeInHierarchy);
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Scene.objects.Where(g => !g.destroyed && g.tag == tag && g.activeInHierarchy).ToArray();

        internal static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag, active = src.active };
            go.components.Clear();
            map[src] = go;
            foreach (Component c in src.components)
            {
                if (c.destroyed) continue;
                // Copies every field as it stands, private ones included, and leaves lists and
                // other reference fields shared with the original. Unity copies only serialized
                // fields and gives the copy its own lists.
                var copy = (Component)c.ShallowCopy();
                copy.gameObject = go;
                copy.Cloned();
                map[c] = copy;
                go.components.Add(copy);
                if (copy is Transform t) go.transform = t;
            }
            go.transform.parentField = null;
            go.transform.children = new List<Transform>();
            if (parent != null) { go.transform.parentField = parent; parent.children.Add(go.transform); }
            foreach (Transform child in src.transform.children) CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        /// <summary>References from the copied components to objects inside the copied tree point at the copies.</summary>
        internal static void RemapFields(Dictionary<Object, Object> map)
        {
            foreach (Object o in map.Values.ToArray())
            {
                if (!(o is MonoBehaviour)) continue;
                for (Type t = o.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object v = f.GetValue(o);
                        if (v is Object ov && map.TryGetValue(ov, out Object mapped)) f.SetValue(o, mapped);
                        else if (v is Array arr && typeof(Object).IsAssignableFrom(arr.GetType().GetElementType()))
                        {
                            var copy = (Array)arr.Clone();
                            for (int i = 0; i < copy.Length; i++)
                                if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object me)) copy.SetValue(me, i);
                            f.SetValue(o, copy);
                        }
                    }
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public bool CompareTag(string t) => gameObject.tag == t;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public void SendMessage(string methodName) => gameObject.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => gameObject.SendMessage(methodName, value);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => gameObject.SendMessage(methodName, value, options);
        internal virtual void Cloned() { destroyed = false; }
        internal virtual void OnRemoved() { }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        internal bool awoken, started;
        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (!awoken || gameObject == null || !gameObject.activeInHierarchy) return;
                if (value) Scene.Call(this, "OnEnable"); else Scene.Call(this, "OnDisable");
            }
        }
        public bool isActiveAndEnabled => _enabled && gameObject.activeInHierarchy;

        internal override void Cloned() { base.Cloned(); awoken = started = false; }

        internal void Activated()
        {
            if (!awoken) { awoken = true; Scene.Call(this, "Awake"); }
            if (_enabled && !destroyed && gameObject.activeInHierarchy) Scene.Call(this, "OnEnable");
        }

        internal void Deactivated()
        {
            if (awoken && _enabled) Scene.Call(this, "OnDisable");
            Scene.coroutines.RemoveAll(co => co.owner == this);
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // Starts even on an inactive object; Unity refuses there with an error.
            var co = new Coroutine { owner = this };
            co.stack.Push(routine);
            Scene.coroutines.Add(co);
            Scene.Advance(co);
            return co;
        }
        public static void print(object message) => Debug.Log(message);
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waiting;
        internal float resumeAt;
        internal bool done;
    }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>The objects of the running scene, the callbacks and the coroutines; driven by <see cref="Host"/>.</summary>
    internal static class Scene
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<(Object obj, float time)> destroyQueue = new List<(Object, float)>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static MethodInfo Lifecycle(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(Any | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            return methods[(type, name)] = m;
        }

        internal static MethodInfo FindMethod(Type type, string name, object value)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var candidates = t.GetMethods(Any | BindingFlags.DeclaredOnly).Where(x => x.Name == name).ToArray();
                MethodInfo m = candidates.FirstOrDefault(x => x.GetParameters().Length == 1 && (value == null || x.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
                    ?? candidates.FirstOrDefault(x => x.GetParameters().Length == 1 && value is IConvertible && x.GetParameters()[0].ParameterType.IsPrimitive)
                    ?? candidates.FirstOrDefault(x => x.GetParameters().Length == 0);
                if (m != null) return m;
            }
            return null;
        }

        internal static void Invoke(MonoBehaviour mb, MethodInfo m, object value)
        {
            object[] args = new object[m.GetParameters().Length];
            if (args.Length == 1)
            {
                Type pt = m.GetParameters()[0].ParameterType;
                args[0] = value == null || pt.IsInstanceOfType(value) ? value : Convert.ChangeType(value, pt);
            }
            object result;
            try { result = m.Invoke(mb, args); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
            if (result is IEnumerator routine) mb.StartCoroutine(routine);
        }

        /// <summary>Calls a lifecycle method if the behaviour has it, logging what it throws.</summary>
        internal static void Call(Behaviour b, string name, object arg = null)
        {
            if (!(b is MonoBehaviour mb)) return;
            MethodInfo m = Lifecycle(b.GetType(), name);
            if (m == null) return;
            try { Invoke(mb, m, arg); }
            catch (Exception e) { Debug.LogException(e); }
        }

        /// <summary>Runs a coroutine on until its next wait.</summary>
        internal static void Advance(Coroutine co)
        {
            while (!co.done && co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.done = true; break; }
                if (!more) { co.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.waiting = y;
                if (y is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
                return;
            }
            co.done = true;
        }

        internal static void TickCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner == null || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
                if (co.waiting is WaitForSeconds && Time.time < co.resumeAt - 1e-5f) continue;
                if (co.waiting is Coroutine other && !other.done) continue;
                Advance(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static IEnumerable<Behaviour> Running()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour b && !b.destroyed && b.enabled && b.awoken && go.activeInHierarchy) yield return b;
            }
        }

        internal static void RunStarts()
        {
            foreach (Behaviour b in Running())
                if (!b.started) { b.started = true; Call(b, "Start"); }
        }

        internal static void Broadcast(string name)
        {
            foreach (Behaviour b in Running())
            {
                if (!b.started) { b.started = true; Call(b, "Start"); }
                if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, name);
            }
        }

        /// <summary>Sends a physics callback to every MonoBehaviour of an active object (disabled ones too).</summary>
        internal static void Notify(GameObject go, string name, object arg)
        {
            if (go == null || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour b && !b.destroyed && b.awoken) Call(b, name, arg);
        }

        internal static void ProcessDestroys(bool all)
        {
            var due = destroyQueue.Where(d => all || d.time <= Time.time + 1e-5f).ToList();
            destroyQueue.RemoveAll(due.Contains);
            foreach (var (obj, _) in due) DestroyNow(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            // Destroying a Transform is silently ignored here; Unity refuses it with an error.
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) go.DeactivateTree();
                DestroyTree(go);
                go.transform.parent?.children.Remove(go.transform);
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is Behaviour b && b.awoken && b.enabled && c.gameObject.activeInHierarchy) Call(b, "OnDisable");
                if (c is Behaviour bb && bb.awoken) Call(bb, "OnDestroy");
                c.gameObject.components.Remove(c);
                c.destroyed = true;
                c.OnRemoved();
                coroutines.RemoveAll(co => co.owner == c);
            }
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is Behaviour b && b.awoken) Call(b, "OnDestroy");
            foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
            foreach (Component c in go.components) { c.destroyed = true; c.OnRemoved(); }
            go.destroyed = true;
            objects.Remove(go);
            coroutines.RemoveAll(co => co.owner != null && co.owner.gameObject == go);
        }
    }
}
