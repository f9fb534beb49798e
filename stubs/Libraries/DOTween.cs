// Stand-in for DOTween (DG.Tweening): sequences, scale and jump tweens on transforms, eases and
// loops. Tweens advance with the engine's frames.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// Ending names these namespaces and uses nothing in them; a namespace exists once it holds a type.
namespace DG.Tweening.Plugins { internal class Empty { } }
namespace DG.Tweening.Plugins.Core { internal class Empty { } }
namespace DG.Tweening.Plugins.Options { internal class Empty { } }

namespace DG.Tweening
{
    public enum Ease { Unset, Linear, InQuad, OutQuad, InOutQuad }

    public abstract class Tween
    {
        internal float duration, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1;
        internal bool owned, begun;

        internal virtual void Begin() { }
        internal abstract void Apply(float t);
        internal virtual bool Gone => false;

        internal float Eased(float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InQuad: return t * t;
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
                default: return 1 - (1 - t) * (1 - t);
            }
        }

        /// <summary>Moves the tween on by dt; true once it has ended.</summary>
        internal bool Advance(float dt)
        {
            if (Gone) return true;
            if (!begun) { begun = true; Begin(); }
            elapsed += dt;
            Apply(duration <= 0 ? 1 : Eased(Mathf.Clamp01(elapsed / duration)));
            if (elapsed < duration) return false;
            // Each new loop calls Begin again, which reads the start from the target as it now is.
            // Later DOScale loops therefore stay at the end value and DOJump loops hop in place,
            // while DOTween's restart loops go back to the first start value.
            if (loops == -1 || --loops > 0) { elapsed = 0; begun = false; return false; }
            return true;
        }
    }

    public class Tweener : Tween
    {
        readonly Transform target;
        readonly System.Action<Transform, float> apply;
        readonly System.Action<Transform> begin;
        internal Tweener(Transform target, float duration, System.Action<Transform> begin, System.Action<Transform, float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
            this.apply = apply;
            DOTween.Add(this);
        }
        internal override bool Gone => target == null;
        internal override void Begin() => begin(target);
        internal override void Apply(float t) => apply(target, t);
    }

    public class Sequence : Tween
    {
        readonly List<Tween> parts = new List<Tween>();
        internal Sequence() { ease = Ease.Linear; DOTween.Add(this); }

        public Sequence Append(Tween t)
        {
            t.owned = true;
            parts.Add(t);
            duration += t.duration;
            return this;
        }

        internal override void Begin()
        {
            foreach (var p in parts) { p.begun = false; p.elapsed = 0; }
        }

        internal override void Apply(float t)
        {
            float at = t * duration;
            foreach (var p in parts)
            {
                if (p.Gone) continue;
                if (!p.begun) { p.begun = true; p.Begin(); }
                float local = Mathf.Clamp(at, 0, p.duration);
                p.Apply(p.duration <= 0 ? 1 : p.Eased(local / p.duration));
                at -= p.duration;
                if (at < 0) break;
            }
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static bool hooked;

        public static void Init()
        {
            if (hooked) return;
            hooked = true;
            Engine.updated += Update;
        }

        public static Sequence Sequence() => new Sequence();

        internal static void Add(Tween t)
        {
            Init();
            tweens.Add(t);
        }

        static void Update()
        {
            foreach (var t in tweens.ToList())
                if (t.owned || t.Advance(Time.deltaTime)) tweens.Remove(t);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops == 0 ? 1 : loops; return t; }
        public static T Play<T>(this T t) where T : Tween => t;
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            return new Tweener(target, duration, tr => from = tr.localScale, (tr, t) => tr.localScale = Vector3.Lerp(from, endValue, t));
        }

        /// <summary>Moves to endValue in duration, rising jumpPower above the straight line in each of numJumps arcs.</summary>
        public static Tweener DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            Vector3 from = Vector3.zero;
            // snapping is ignored here; DOTween rounds the moved values to whole numbers when it
            // is true.
            return new Tweener(target, duration, tr => from = tr.position, (tr, t) =>
            {
                float f = t * numJumps % 1f;
                tr.position = Vector3.Lerp(from, endValue, t) + Vector3.up * (jumpPower * 4f * f * (1 - f));
            });
        }
    }
}
