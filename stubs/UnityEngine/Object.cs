// Stand-in for Unity's engine (UnityEngine.Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform, RectTransform) so the game's scripts build and run without Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    [Flags]
    public enum HideFlags
    {
        HideInHierarchy = 1,
        HideAndDontSave = 61
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;

        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }
    }

    /// <summary>
    /// A destroyed Object compares equal to null, as in Unity.
    /// </summary>
    public class Object
    {
        static int lastId;
        internal readonly int id = ++lastId;
        string objectName = "";
        internal bool dying, destroyed;
        public HideFlags hideFlags;

        public string name
        {
            get { return this is Component c ? c.gameObject.name : objectName; }
            set { if (this is Component c) c.gameObject.name = value; else objectName = value; }
        }

        internal static bool Alive(Object o)
        {
            return !(o is null) && !o.destroyed;
        }

        public static bool operator ==(Object x, Object y)
        {
            return Alive(x) ? ReferenceEquals(x, y) : !Alive(y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        /// <summary>
        /// A destroyed object is not Equal to null here, because this compares references only; in
        /// Unity, Equals goes through the same null check as ==, so a destroyed object Equals null.
        /// </summary>
        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return id;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        /// <summary>
        /// Null input throws a NullReferenceException from the non-scene branch of Clone in this
        /// stub, unlike Unity, which throws an ArgumentException saying the object to instantiate
        /// is null.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Clone(original);
        }

        /// <summary>
        /// Keeps the object across scene loads; the stand-in loads no other scene, so every object
        /// already stays.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        /// <summary>
        /// For PlayerLoop.Reset: the object and all below it are disabled, sent OnDestroy and
        /// taken out of the scene.
        /// </summary>
        internal static void DestroyNow(GameObject go)
        {
            if (!Alive(go) || go.dying)
                return;
            var tree = go.Tree();
            foreach (var g in tree)
                g.dying = true;
            go.SyncTree();
            foreach (var g in tree)
                foreach (var c in g.components.ToArray())
                    if (c is MonoBehaviour mb && mb.awoken)
                        Messages.Send(mb, "OnDestroy");
            go.transform.Detach();
            foreach (var g in tree)
            {
                g.destroyed = true;
                GameObject.scene.Remove(g);
                foreach (var c in g.components)
                    c.dying = c.destroyed = true;
            }
        }

        /// <summary>
        /// Copies the object tree and every component's instance fields; references into the copied
        /// tree (also inside arrays, List&lt;&gt; and UnityEvent listeners) point at the copies.
        /// </summary>
        static Object Clone(Object original)
        {
            if (!(original is GameObject) && !(original is Component))
            {
                var copy = (Object)original.MemberwiseClone();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var root = CopyTree(src, map);
            foreach (var pair in map)
                if (pair.Key is Component from)
                    CopyFields(from, (Component)pair.Value, map);
            root.name = src.name + "(Clone)";
            root.transform.localPosition = src.transform.position;
            root.SyncTree();
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject s, Dictionary<object, object> map)
        {
            var g = new GameObject(s.name, false) { tag = s.tag, hideFlags = s.hideFlags, selfActive = s.selfActive };
            map[s] = g;
            foreach (var c in s.components)
            {
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = g;
                g.components.Add(n);
                map[c] = n;
                if (n is Transform t)
                    g.transform = t;
            }
            foreach (var child in s.transform.children)
            {
                var cg = CopyTree(child.gameObject, map);
                cg.transform.parentT = g.transform;
                g.transform.children.Add(cg.transform);
            }
            return g;
        }

        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            to.hideFlags = from.hideFlags;
            // Copies every instance field, private ones without SerializeField included, so
            // non-serialized state carries over to the clone; Unity copies only serialized fields
            // and leaves the rest at their defaults.
            for (var t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (t != typeof(Transform) || (f.Name != "parentT" && f.Name != "children"))
                        f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null)
                return null;
            if (map.TryGetValue(value, out var mapped))
                return mapped;
            if (value is UnityEvent e)
                return e.CopyFor(map);
            if (value is Array a)
            {
                var copy = (Array)a.Clone();
                for (int i = 0; i < a.Length; i++)
                    copy.SetValue(Remap(a.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list)
                    copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }
    }

    /// <summary>
    /// Starts active with a Transform. Objects registered through Resources.Register are assets:
    /// out of the scene and sent no messages.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool selfActive = true, asset, wasActive;
        internal int activations;

        public string tag = "Untagged";

        public Transform transform { get; internal set; }

        public GameObject gameObject
        {
            get { return this; }
        }

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, false)
        {
            transform = new Transform { gameObject = this };
            components.Add(transform);
            SyncSelf();
        }

        internal GameObject(string name, bool bare)
        {
            this.name = name;
            scene.Add(this);
        }

        public bool activeSelf
        {
            get { return selfActive; }
        }

        public bool activeInHierarchy
        {
            get { return !dying && selfActive && (transform.parentT is null || transform.parentT.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (selfActive == value)
                return;
            selfActive = value;
            SyncTree();
        }

        /// <summary>
        /// A tag that is not defined simply compares unequal in this stub, unlike Unity, which
        /// throws for an undefined tag.
        /// </summary>
        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type0) == null)
                    AddComponent(r.m_Type0);
            if (componentType == typeof(RectTransform))
            {
                if (transform is RectTransform)
                    return transform;
                var rt = new RectTransform { gameObject = this };
                rt.Adopt(transform);
                components[components.IndexOf(transform)] = rt;
                transform.destroyed = true;
                transform = rt;
                return rt;
            }
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb)
                mb.Sync();
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (c is T t && !c.dying)
                    return t;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in components)
                if (type.IsInstanceOfType(c) && !c.dying)
                    return c;
            return null;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            foreach (var g in Tree())
                if (includeInactive || g.activeInHierarchy)
                    foreach (var c in g.components)
                        if (c is T t)
                            found.Add(t);
            return found.ToArray();
        }

        /// <summary>
        /// This object and all below it, parents first.
        /// </summary>
        internal List<GameObject> Tree(List<GameObject> list = null)
        {
            list = list ?? new List<GameObject>();
            list.Add(this);
            foreach (var child in transform.children)
                child.gameObject.Tree(list);
            return list;
        }

        internal void SyncTree()
        {
            foreach (var g in Tree())
                g.SyncSelf();
        }

        /// <summary>
        /// Brings Awake/OnEnable/OnDisable in line with the active state; coroutines stop when the
        /// object goes inactive.
        /// </summary>
        internal void SyncSelf()
        {
            if (asset)
                return;
            bool now = activeInHierarchy;
            if (now != wasActive)
            {
                wasActive = now;
                if (now)
                    activations++;
                else
                    PlayerLoop.StopCoroutines(r => ReferenceEquals(r.owner.gameObject, this));
            }
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour mb)
                    mb.Sync();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public bool CompareTag(string tag)
        {
            return gameObject.CompareTag(tag);
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return gameObject.GetComponentsInChildren<T>(includeInactive);
        }
    }

    /// <summary>
    /// Has no enabled flag, unlike Unity's Behaviour, so a script cannot be switched off alone and
    /// runs whenever its object is active in the hierarchy.
    /// </summary>
    public class Behaviour : Component
    {
    }

    /// <summary>
    /// Messages (Awake, OnEnable, Start, Update, ...) are found by name, private ones too.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("StartCoroutine on '" + name + "': the object is inactive, so no coroutine runs.");
                return null;
            }
            var c = new Coroutine(this, routine);
            PlayerLoop.coroutines.Add(c);
            c.Step();
            return c;
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }

        internal void Sync()
        {
            var go = gameObject;
            if (go.asset)
                return;
            if (!awoken && !dying && go.activeInHierarchy)
            {
                awoken = true;
                Messages.Send(this, "Awake");
            }
            bool want = awoken && !dying && go.activeInHierarchy;
            if (want && !live)
            {
                live = true;
                Messages.Send(this, "OnEnable");
            }
            else if (!want && live)
            {
                live = false;
                Messages.Send(this, "OnDisable");
            }
        }
    }

    internal static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// Calls the most derived method of that name (any access) taking args; an exception is
        /// printed and the frame goes on, as in Unity.
        /// </summary>
        internal static void Send(MonoBehaviour mb, string name, params object[] args)
        {
            var key = (mb.GetType(), name);
            if (!cache.TryGetValue(key, out var method))
            {
                for (var t = mb.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == name && m.GetParameters().Length == args.Length)
                        {
                            method = m;
                            break;
                        }
                cache[key] = method;
            }
            if (method == null)
                return;
            try
            {
                method.Invoke(mb, args.Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Console.Out.WriteLine(e.InnerException);
            }
        }
    }

    /// <summary>
    /// World position = parent position + localPosition scaled by the parent's lossyScale; no
    /// rotation is composed, eulerAngles is kept as given.
    /// </summary>
    public class Transform : Component
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 eulerAngles;

        public int childCount
        {
            get { return children.Count; }
        }

        /// <summary>
        /// An index out of range throws the List's ArgumentOutOfRangeException here, where Unity
        /// throws a UnityException about the child being out of bounds.
        /// </summary>
        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Vector3 position
        {
            get { return parentT is null ? localPosition : parentT.position + Vector3.Scale(parentT.lossyScale, localPosition); }
            set { localPosition = parentT is null ? value : Div(value - parentT.position, parentT.lossyScale); }
        }

        public Vector3 lossyScale
        {
            get { return parentT is null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); }
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 pos = position, scale = lossyScale;
            Detach();
            parentT = parent;
            if (!(parent is null))
                parent.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                localScale = parentT is null ? scale : Div(scale, parentT.lossyScale);
            }
            gameObject.SyncTree();
        }

        internal void Detach()
        {
            if (!(parentT is null))
                parentT.children.Remove(this);
            parentT = null;
        }

        internal void Adopt(Transform old)
        {
            localPosition = old.localPosition;
            localScale = old.localScale;
            eulerAngles = old.eulerAngles;
            parentT = old.parentT;
            if (!(parentT is null))
                parentT.children[parentT.children.IndexOf(old)] = this;
            children.AddRange(old.children);
            foreach (var child in children)
                child.parentT = this;
        }

        static Vector3 Div(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        /// <summary>
        /// Assumes a centred pivot with all anchors at one point, so sizeDelta (100, 50) gives x
        /// -50, y -25, width 100, height 50; Unity also takes the pivot and any spread between the
        /// anchors into account.
        /// </summary>
        public Rect rect
        {
            get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); }
        }
    }
}
