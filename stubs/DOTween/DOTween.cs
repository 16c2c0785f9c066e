// Stand-in for the DOTween tweening library (DG.Tweening) so the game's scripts build and run
// without Unity: tweens interpolate linearly and are advanced each frame by a hidden updater.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Only ErrorsOnly exists here, while DOTween's LogBehaviour also has Default and Verbose.
    /// </summary>
    public enum LogBehaviour { ErrorsOnly }

    /// <summary>
    /// Only Restart and Yoyo exist here, while DOTween's LoopType also has Incremental.
    /// </summary>
    public enum LoopType { Restart, Yoyo }

    public delegate void TweenCallback();

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static TweenUpdater updater;

        // Settings are accepted as given; targets that were destroyed are always dropped.
        public static void Init(bool recycleAllByDefault = false, bool useSafeMode = true, LogBehaviour logBehaviour = LogBehaviour.ErrorsOnly)
        {
        }

        public static TweenerCore<Vector3, Vector3, Plugins.Options.VectorOptions> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return ShortcutExtensions.Vec(null, getter, setter, endValue, duration);
        }

        public static Sequence Sequence()
        {
            Sequence s = new Sequence();
            Add(s);
            return s;
        }

        internal static TweenerCore<T, T, TO> Make<T, TO>(UnityEngine.Object target, DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp, Func<T, T, T> add) where TO : struct
        {
            TweenerCore<T, T, TO> t = new TweenerCore<T, T, TO>();
            T from = default(T), to = endValue;
            t.target = target;
            t.duration = duration;
            t.startup = () =>
            {
                from = getter();
                to = t.isRelative ? add(from, endValue) : endValue;
            };
            // The progress p is used as it is, so every tween moves linearly and this stub has no
            // SetEase. DOTween eases new tweens with OutQuad by default.
            t.apply = p => setter(lerp(from, to, p));
            Add(t);
            return t;
        }

        static void Add(Tween t)
        {
            // The updater object is gone after an engine reset: its tweens went with it.
            if (updater == null)
            {
                tweens.Clear();
                GameObject go = new GameObject("[DOTween]");
                go.hideFlags = HideFlags.HideAndDontSave;
                updater = go.AddComponent<TweenUpdater>();
            }
            tweens.Add(t);
        }

        internal static void Remove(Tween t)
        {
            tweens.Remove(t);
        }

        internal static void Update(float deltaTime)
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (!tweens.Contains(t))
                    continue;
                if (!t.Dead)
                    t.Goto(t.position + deltaTime);
                if (t.Dead || t.completed)
                    tweens.Remove(t);
            }
        }
    }

    sealed class TweenUpdater : MonoBehaviour
    {
        void Update()
        {
            DOTween.Update(Time.deltaTime);
        }
    }

    public abstract class Tween
    {
        public TweenCallback onComplete;
        internal UnityEngine.Object target;
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool isRelative, started, completed;
        internal float position;

        // A tween on an object that was destroyed is dropped.
        internal bool Dead
        {
            get { return (object)this.target != null && this.target == null; }
        }

        public float Duration(bool includeLoops = true)
        {
            if (!includeLoops)
                return this.duration;
            return this.loops < 0 ? float.PositiveInfinity : this.duration * this.loops;
        }

        // Puts the tween at `time` seconds from its start (loops included) and fires onComplete once at
        // its end.
        internal void Goto(float time)
        {
            if (!this.started)
            {
                this.started = true;
                this.Startup();
            }
            this.position = time;
            bool done = this.loops >= 0 && time >= this.Duration(true);
            int loop = done ? Math.Max(this.loops - 1, 0) : (this.duration > 0 ? (int)(time / this.duration) : 0);
            float p = done || this.duration <= 0 ? 1 : (time - loop * this.duration) / this.duration;
            if (this.loopType == LoopType.Yoyo && loop % 2 == 1)
                p = 1 - p;
            this.Apply(p);
            if (done && !this.completed)
            {
                this.completed = true;
                if (this.onComplete != null)
                    this.onComplete();
            }
        }

        internal abstract void Startup();

        internal abstract void Apply(float p);
    }

    public class Tweener : Tween
    {
        internal Action startup;
        internal Action<float> apply;

        internal override void Startup()
        {
            this.startup();
        }

        internal override void Apply(float p)
        {
            this.apply(p);
        }
    }

    public sealed class Sequence : Tween
    {
        readonly List<KeyValuePair<float, Tween>> children = new List<KeyValuePair<float, Tween>>();
        float lastAppended;
        float lastTime;

        public Sequence Append(Tween t)
        {
            return this.Insert(this.duration, t);
        }

        public Sequence Join(Tween t)
        {
            return this.Insert(this.lastAppended, t);
        }

        public Sequence Insert(float atPosition, Tween t)
        {
            DOTween.Remove(t);
            this.children.Add(new KeyValuePair<float, Tween>(atPosition, t));
            this.lastAppended = atPosition;
            this.duration = Math.Max(this.duration, atPosition + t.Duration(true));
            return this;
        }

        internal override void Startup()
        {
        }

        // Children are started when the timeline first reaches them; only those whose own time
        // changed are set, later ones last when going forward and first when going back.
        internal override void Apply(float p)
        {
            float time = p * this.duration;
            int n = this.children.Count;
            for (int i = 0; i < n; i++)
            {
                KeyValuePair<float, Tween> c = this.children[time >= this.lastTime ? i : n - 1 - i];
                float local = Math.Min(Math.Max(time - c.Key, 0), c.Value.Duration(true));
                if (c.Value.Dead || (!c.Value.started && time < c.Key) || (c.Value.started && local == c.Value.position))
                    continue;
                c.Value.Goto(local);
            }
            this.lastTime = time;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetRelative<T>(this T t) where T : Tween
        {
            t.isRelative = true;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct VectorOptions
    {
    }

    public struct ColorOptions
    {
    }
}
