// Stand-in for Unity's engine frame loop (PlayerLoop, Time, Input, Collider triggers, coroutines,
// IMGUI GUILayout) so the game's scripts build and run without Unity.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// The host drives the engine: RunFrame runs one frame, Reset clears everything between tests.
    /// </summary>
    public static class PlayerLoop
    {
        public static float FrameSeconds = 0.02f;
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static float fixedLeft;
        static Dictionary<(Collider, Collider), (int, int)> touching = new Dictionary<(Collider, Collider), (int, int)>();

        /// <summary>
        /// Start, the due fixed steps (FixedUpdate then the trigger pass), Start and Update,
        /// coroutines, OnGUI; then the frame's key and click events are cleared.
        /// </summary>
        public static void RunFrame()
        {
            float delta = FrameSeconds * Time.timeScale;
            Time.frameCount++;
            Time.deltaTime = delta;
            Time.time += delta;
            Each(Start);
            fixedLeft += delta;
            while (Time.fixedDeltaTime > 0 && fixedLeft >= Time.fixedDeltaTime - 1e-5f)
            {
                fixedLeft -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Each(mb => { if (mb.started) Messages.Send(mb, "FixedUpdate"); });
                TriggerPass();
                Time.deltaTime = delta;
            }
            Each(Start);
            Each(mb =>
            {
                Start(mb);
                if (mb.live)
                    Messages.Send(mb, "Update");
            });
            foreach (var c in coroutines.ToArray())
                if (c.Ready)
                    c.Step();
            coroutines.RemoveAll(c => c.done);
            Each(mb => Messages.Send(mb, "OnGUI"));
            Input.EndFrame();
            GUILayout.clicks.Clear();
        }

        /// <summary>
        /// Destroys every object and clears registered prefabs, input, clicks, coroutines, Time and
        /// the PlayerPrefs in memory.
        /// </summary>
        public static void Reset()
        {
            foreach (var go in GameObject.scene.ToArray())
                if (go.transform.parentT is null)
                    Object.DestroyNow(go);
            GameObject.scene.Clear();
            coroutines.Clear();
            touching.Clear();
            Resources.prefabs.Clear();
            Input.Clear();
            GUILayout.clicks.Clear();
            PlayerPrefs.prefs.Clear();
            Time.deltaTime = 0;
            Time.time = 0;
            Time.frameCount = 0;
            Time.timeScale = 1;
            Time.fixedDeltaTime = 0.02f;
            fixedLeft = 0;
        }

        internal static void StopCoroutines(Predicate<Coroutine> which)
        {
            foreach (var c in coroutines)
                if (which(c))
                    c.done = true;
        }

        static void Start(MonoBehaviour mb)
        {
            if (mb.live && !mb.started)
            {
                mb.started = true;
                Messages.Send(mb, "Start");
            }
        }

        static void Each(Action<MonoBehaviour> act)
        {
            foreach (var go in GameObject.scene.ToArray())
                foreach (var c in go.components.ToArray())
                    if (c is MonoBehaviour mb && mb.live)
                        act(mb);
        }

        /// <summary>
        /// Enter on a new overlap, Stay while it lasts, Exit once it ends or a side went inactive
        /// (also when a side was deactivated and activated again in between).
        /// </summary>
        static void TriggerPass()
        {
            var cols = new List<Collider>();
            foreach (var go in GameObject.scene)
                if (go.activeInHierarchy)
                    foreach (var c in go.components)
                        if (c is Collider col)
                            cols.Add(col);
            var now = new Dictionary<(Collider, Collider), (int, int)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                    if (Overlap(cols[i], cols[j]))
                    {
                        var key = cols[i].id < cols[j].id ? (cols[i], cols[j]) : (cols[j], cols[i]);
                        now[key] = (key.Item1.gameObject.activations, key.Item2.gameObject.activations);
                    }
            var sends = new List<(string, Collider, Collider)>();
            foreach (var p in touching)
                if (!now.TryGetValue(p.Key, out var seen) || seen != p.Value)
                    sends.Add(("OnTriggerExit", p.Key.Item1, p.Key.Item2));
            foreach (var p in now)
                sends.Add((touching.TryGetValue(p.Key, out var seen) && seen == p.Value ? "OnTriggerStay" : "OnTriggerEnter", p.Key.Item1, p.Key.Item2));
            touching = now;
            foreach (var (message, a, b) in sends)
            {
                Tell(a.gameObject, message, b);
                Tell(b.gameObject, message, a);
            }
        }

        static void Tell(GameObject go, string message, Collider other)
        {
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour mb && go.activeInHierarchy)
                    Messages.Send(mb, message, other);
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 d = a.transform.position - b.transform.position;
            Vector3 h = (Abs(a.transform.lossyScale) + Abs(b.transform.lossyScale)) * 0.5f;
            return Math.Abs(d.x) <= h.x && Math.Abs(d.y) <= h.y && Math.Abs(d.z) <= h.z;
        }

        static Vector3 Abs(Vector3 v)
        {
            return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
        }
    }

    /// <summary>
    /// A box at transform.position, lossyScale big. Every pair is checked.
    /// </summary>
    public class Collider : Component
    {
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// Resumes after Update: yield null next frame, WaitForSeconds in scaled time, a nested
    /// IEnumerator at once, a Coroutine once it has ended.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        readonly int frame = Time.frameCount;
        internal bool done;
        float resumeAt;
        Coroutine waitFor;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal bool Ready
        {
            get { return !done && frame != Time.frameCount && Time.time + 1e-4f >= resumeAt && (waitFor == null || waitFor.done); }
        }

        internal void Step()
        {
            resumeAt = 0;
            waitFor = null;
            while (!done && stack.Count > 0)
            {
                var top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Console.Out.WriteLine(e);
                    break;
                }
                if (!more)
                {
                    stack.Pop();
                    continue;
                }
                if (top.Current is IEnumerator inner)
                {
                    stack.Push(inner);
                    continue;
                }
                if (top.Current is WaitForSeconds w)
                    resumeAt = Time.time + w.seconds;
                waitFor = top.Current as Coroutine;
                return;
            }
            done = true;
        }
    }

    public enum KeyCode
    {
        Escape = 27,
        A = 97,
        D = 100
    }

    /// <summary>
    /// The host holds and releases keys; up events last until the end of the next frame.
    /// </summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

        public static void Press(KeyCode key)
        {
            held.Add(key);
        }

        public static void Release(KeyCode key)
        {
            if (held.Remove(key))
                up.Add(key);
        }

        internal static void EndFrame()
        {
            up.Clear();
        }

        internal static void Clear()
        {
            held.Clear();
            EndFrame();
        }
    }

    public sealed class GUILayoutOption
    {
        internal GUILayoutOption()
        {
        }
    }

    /// <summary>
    /// Button answers true in the OnGUI of the frame after the host's Click with that label.
    /// </summary>
    public static class GUILayout
    {
        internal static readonly HashSet<string> clicks = new HashSet<string>();

        public static void Click(string label)
        {
            clicks.Add(label);
        }

        public static bool Button(string text, params GUILayoutOption[] options)
        {
            return clicks.Contains(text);
        }

        public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
        public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
    }
}
