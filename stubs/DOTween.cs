// Stand-in for DOTween (DG.Tweening): DOTween.To tweens advance each host frame by scaled delta time with DOTween's default
// ease (OutQuad) and call onComplete at the end.
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        public T2 startValue, endValue;
        internal DOGetter<T1> getter;
        internal DOSetter<T1> setter;
        internal Func<T1, T2> toT2;
        internal Func<T2, T2, float, T1> lerp;
        internal override void Apply(float f) { if (!started) { started = true; startValue = toT2(getter()); } setter(lerp(startValue, endValue, f)); }
    }
}

namespace DG.Tweening.Plugins.Options { public struct VectorOptions { } }

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract class Tween
    {
        public TweenCallback onComplete;
        internal float duration, elapsed;
        internal bool started, active = true;
        internal abstract void Apply(float f);
        internal void Update(float dt)
        {
            float t = duration > 0 ? Math.Min(1, (elapsed += dt) / duration) : 1;
            if (t > 1 - 1e-5f) t = 1;
            // The ease is fixed at OutQuad here (t = 0.5 gives 0.75); DOTween lets SetEase change
            // it per tween.
            Apply(1 - (1 - t) * (1 - t));
            if (t == 1) { active = false; onComplete?.Invoke(); }
        }
    }
    public abstract class Tweener : Tween { }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new();
        internal static void Tick()
        {
            foreach (var t in tweens.ToArray())
                try { if (t.active) t.Update(Time.deltaTime); }
                catch (Exception e) { Host.Error(e); t.active = false; }
            tweens.RemoveAll(t => !t.active);
        }
        /// <summary>
        /// Only the Vector3 overload exists here; DOTween.To also has overloads for float, int,
        /// Color and others.
        /// </summary>
        public static TweenerCore<Vector3, Vector3, VectorOptions> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            var t = new TweenerCore<Vector3, Vector3, VectorOptions> { getter = getter, setter = setter, endValue = endValue, duration = duration, toT2 = v => v, lerp = Vector3.Lerp };
            tweens.Add(t); return t;
        }
    }
}
