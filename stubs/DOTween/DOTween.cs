// Stand-in for the DOTween tweening library (DG.Tweening): tweens and sequences driven by Engine.Ticking (unscaled time).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear
    }

    /// <summary>A tween or sequence. Top-level ones advance each tick; ones put in a sequence follow its time.</summary>
    public abstract class Tween
    {
        internal const double Eps = 1e-4;
        internal bool alive = true, paused, completed;
        internal double elapsed, duration;
        internal Sequence parent;
        internal int version;          // changes on kill and rewind, so a running tick can tell

        internal virtual bool TargetDestroyed => false;

        internal Tween Root => parent == null ? this : parent.Root;

        /// <summary>Puts the tween at this time of its own timeline; completes it at its end.</summary>
        internal abstract void Goto(double time);

        /// <summary>Back to the start values, not completed.</summary>
        internal virtual void Rewind()
        {
            version++;
            elapsed = 0;
            completed = false;
        }

        /// <summary>Linear, the only ease the game sets.</summary>
        internal float Eased(double time)
        {
            return duration <= 0 ? 1f : (float)Math.Min(1.0, Math.Max(0.0, time / duration));
        }

        internal void Complete()
        {
            completed = true;
        }
    }

    /// <summary>A tween of one value of one target, from its value when the tween starts to the end value.</summary>
    public class Tweener : Tween
    {
        private readonly UnityEngine.Object target;
        private readonly Action capture, restore;
        private readonly Action<float> apply;
        private bool started;

        internal Tweener(UnityEngine.Object target, float duration, Action capture, Action<float> apply, Action restore)
        {
            this.target = target;
            this.duration = Math.Max(0f, duration);
            this.capture = capture;
            this.apply = apply;
            this.restore = restore;
            if (this.duration <= 0f)
            {
                Goto(0);           // a zero-duration tween applies its end value at once
                completed = false; // and completes (kill) on the next tick
            }
            TweenManager.Add(this);
        }

        internal override bool TargetDestroyed => target == null;

        internal override void Goto(double time)
        {
            if (completed || TargetDestroyed)
            {
                return;
            }
            if (!started)
            {
                started = true;
                capture();
            }
            apply(Eased(time));
            if (time >= duration - Eps)
            {
                Complete();
            }
        }

        internal override void Rewind()
        {
            base.Rewind();
            if (started && !TargetDestroyed)
            {
                restore();
            }
        }
    }

    /// <summary>Intervals, callbacks and tweens laid out in time.</summary>
    public class Sequence : Tween
    {
        private class Item
        {
            public double position;
            public Tween tween;
            public TweenCallback callback;
            public bool fired;
        }

        private readonly List<Item> items = new List<Item>();

        internal Sequence()
        {
            TweenManager.Add(this);
        }

        public Sequence Append(Tween t)
        {
            double start = duration;
            duration += t.duration;
            return Insert(new Item { position = start, tween = t });
        }

        public Sequence AppendInterval(float interval)
        {
            duration += Math.Max(0f, interval);
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            return Insert(new Item { position = duration, callback = callback });
        }

        private Sequence Insert(Item item)
        {
            if (item.tween != null)
            {
                TweenManager.Remove(item.tween);
                item.tween.parent = this;
            }
            int i = items.Count;    // keep items in time order (stable)
            while (i > 0 && items[i - 1].position > item.position)
            {
                i--;
            }
            items.Insert(i, item);
            return this;
        }

        internal override void Goto(double time)
        {
            if (completed)
            {
                return;
            }
            int v = version;
            Tween root = Root;
            foreach (Item item in items.ToArray())
            {
                if (time < item.position - Eps)
                {
                    break;
                }
                if (item.tween != null)
                {
                    item.tween.Goto(time - item.position);
                }
                else if (!item.fired)
                {
                    item.fired = true;
                    item.callback?.Invoke();
                }
                if (v != version || !root.alive)
                {
                    return;    // a callback killed or rewound this sequence
                }
            }
            if (time >= duration - Eps)
            {
                Complete();
            }
        }

        internal override void Rewind()
        {
            base.Rewind();
            for (int i = items.Count - 1; i >= 0; i--)
            {
                items[i].fired = false;
                items[i].tween?.Rewind();
            }
        }
    }

    /// <summary>The live top-level tweens, advanced on Engine.Ticking and killed on Engine.Resetting.</summary>
    internal static class TweenManager
    {
        private static readonly List<Tween> active = new List<Tween>();

        static TweenManager()
        {
            Engine.Ticking += Tick;
            Engine.Resetting += () => KillAll();
        }

        internal static void Add(Tween t) => active.Add(t);

        internal static void Remove(Tween t) => active.Remove(t);

        internal static List<Tween> Snapshot() => new List<Tween>(active);

        internal static void Kill(Tween t)
        {
            t.alive = false;
            t.version++;
            active.Remove(t);
        }

        internal static int KillAll()
        {
            List<Tween> all = Snapshot();
            all.ForEach(Kill);
            return all.Count;
        }

        private static void Tick(float unscaledDeltaTime)
        {
            // Over a snapshot: callbacks create and kill tweens; new ones start on the next tick.
            foreach (Tween t in Snapshot())
            {
                if (!t.alive || t.parent != null)
                {
                    continue;
                }
                if (t.TargetDestroyed)
                {
                    Kill(t);
                    continue;
                }
                if (t.paused)
                {
                    continue;
                }
                int v = t.version;
                t.elapsed += unscaledDeltaTime;
                t.Goto(t.elapsed);
                if (t.alive && v == t.version && t.completed)
                {
                    Kill(t);
                }
            }
        }
    }

    public static class DOTween
    {
        public static Sequence Sequence() => new Sequence();

        /// <summary>Puts every live tween back to its start values and pauses it.</summary>
        public static int RewindAll(bool includeDelay = true)
        {
            // Newest first, so where two tweens moved the same value the oldest start value stays.
            List<Tween> all = TweenManager.Snapshot();
            for (int i = all.Count - 1; i >= 0; i--)
            {
                all[i].Rewind();
                all[i].paused = true;
            }
            return all.Count;
        }

        /// <summary>Kills every tween.</summary>
        public static int Clear() => TweenManager.KillAll();

        public static int PauseAll() => SetPaused(true);

        public static int PlayAll() => SetPaused(false);

        private static int SetPaused(bool paused)
        {
            List<Tween> all = TweenManager.Snapshot();
            all.ForEach(t => t.paused = paused);
            return all.Count;
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>Linear is the only ease, so there is nothing to set.</summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            return t;
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            float s = endValue;
            return new Tweener(target, duration, () => s = target.fillAmount,
                k => target.fillAmount = s + (endValue - s) * k, () => target.fillAmount = s);
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            Color s = endValue, e = endValue;
            return new Tweener(target, duration, () => s = target.color, k => target.color = new Color(s.r + (e.r - s.r) * k,
                s.g + (e.g - s.g) * k, s.b + (e.b - s.b) * k, s.a + (e.a - s.a) * k), () => target.color = s);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 s = endValue;
            return new Tweener(target, duration, () => s = target.localScale,
                k => target.localScale = s + (endValue - s) * k, () => target.localScale = s);
        }
    }
}
