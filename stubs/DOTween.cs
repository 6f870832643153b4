// Stand-in for DOTween (DG.Tweening): DOTween.To with SetEase and OnComplete, tweened over the
// frames the host runs.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate float DOGetter<T>();
    public delegate void DOSetter<T>(T value);
    public delegate void TweenCallback();
    /// <summary>
    /// This stub knows only two eases, while DOTween's Ease has many more.
    /// </summary>
    public enum Ease { Linear, OutQuint }

    public class Tweener
    {
        internal DOGetter<float> getter;
        internal DOSetter<float> setter;
        internal float start, end, duration, elapsed;
        internal bool begun;
        /// <summary>
        /// Tweens without SetEase use OutQuint here, while DOTween's default ease is OutQuad.
        /// </summary>
        internal Ease ease = Ease.OutQuint;
        internal TweenCallback complete;

        public Tweener SetEase(Ease e) { ease = e; return this; }
        public Tweener OnComplete(TweenCallback cb) { complete = cb; return this; }

        /// <summary>Advances one frame; true when done.</summary>
        internal bool Step()
        {
            if (!begun) { begun = true; start = getter(); }
            elapsed += Time.deltaTime;
            float t = duration <= 0 ? 1 : Mathf.Clamp01(elapsed / duration);
            float k = ease == Ease.OutQuint ? 1 - (float)Math.Pow(1 - t, 5) : t;
            setter(start + (end - start) * k);
            if (t < 1) return false;
            complete?.Invoke();
            return true;
        }
    }

    public static class DOTween
    {
        static readonly List<Tweener> running = new List<Tweener>();
        static bool hooked;

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            if (!hooked) { hooked = true; Engine.FrameUpdate += () => running.RemoveAll(t => t.Step()); }
            var tw = new Tweener { getter = getter, setter = setter, end = endValue, duration = duration };
            running.Add(tw);
            return tw;
        }
    }
}
