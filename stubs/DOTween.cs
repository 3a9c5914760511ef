// Stand-in for DOTween (DG.Tweening): tweens advance each host frame by scaled (or unscaled) delta time with DOTween's eases,
// delays, loops and callbacks; DOTween.To, Transform shortcuts, settings and control extensions as DOTween names them.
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
        public TPlugOptions plugOptions;
        public DOGetter<T1> getter;
        public DOSetter<T1> setter;
        internal Func<T1, T2> toT2;
        internal Func<T2, T2, float, T1> lerp;
        internal Func<T2, T2, T2> add;
        internal override void Begin() { startValue = toT2(getter()); if (relative) endValue = add(startValue, endValue); }
        internal override void Apply(float f) => setter(lerp(startValue, endValue, f));
        public TweenerCore<T1, T2, TPlugOptions> ChangeEndValue(T2 newEndValue, bool snapStartValue = false) { endValue = newEndValue; if (snapStartValue && started) startValue = toT2(getter()); return this; }
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct FloatOptions { public bool snapping; }
    public struct VectorOptions { public bool snapping; }
    public struct ColorOptions { public bool alphaOnly; }
    public struct QuaternionOptions { public RotateMode rotateMode; }
    public struct NoOptions { }
}

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);
    public enum Ease
    {
        Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic, InQuart, OutQuart, InOutQuart,
        InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo, InCirc, OutCirc, InOutCirc, InElastic, OutElastic, InOutElastic,
        InBack, OutBack, InOutBack, InBounce, OutBounce, InOutBounce, Flash, InFlash, OutFlash, InOutFlash, INTERNAL_Zero, INTERNAL_Custom
    }
    public enum LoopType { Restart, Yoyo, Incremental }
    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }
    public enum UpdateType { Normal, Late, Fixed, Manual }

    public abstract class Tween
    {
        public TweenCallback onComplete, onUpdate, onKill, onStart, onPlay, onStepComplete;
        public object target, id;
        public float timeScale = 1f;
        internal float duration, delay, elapsed, delayElapsed, overshoot = 1.70158f;
        internal int loops = 1, completedLoops;
        internal LoopType loopType;
        internal Ease ease = DOTween.defaultEaseType;
        internal AnimationCurve curve;
        internal bool started, active = true, playing = true, complete, independent, relative, autoKill = true;
        internal abstract void Begin();
        internal abstract void Apply(float f);
        float Value(int loop, float t)
        {
            bool back = loopType == LoopType.Yoyo && loop % 2 == 1;
            float e = Eval(back ? 1 - t : t);
            return loopType == LoopType.Incremental ? e + loop : e;
        }
        float Eval(float t)
        {
            if (ease == Ease.INTERNAL_Custom && curve != null) return curve.Evaluate(t);
            var e = ease == Ease.Unset ? DOTween.defaultEaseType : ease;
            if (e < Ease.InSine || e > Ease.InOutBounce) return e == Ease.INTERNAL_Zero ? 1 : t;
            int g = (e - Ease.InSine) / 3, k = (e - Ease.InSine) % 3;
            float In(float x) => g switch
            {
                0 => 1 - (float)Math.Cos(x * Math.PI / 2),
                5 => x == 0 ? 0 : (float)Math.Pow(2, 10 * x - 10),
                6 => 1 - (float)Math.Sqrt(Math.Max(0, 1 - x * x)),
                7 => x == 0 || x == 1 ? x : -(float)(Math.Pow(2, 10 * x - 10) * Math.Sin((10 * x - 10.75) * 2 * Math.PI / 3)),
                8 => x * x * ((overshoot + 1) * x - overshoot),
                9 => 1 - OutBounce(1 - x),
                _ => (float)Math.Pow(x, g + 1)
            };
            return k == 0 ? In(t) : k == 1 ? 1 - In(1 - t) : t < 0.5f ? In(2 * t) / 2 : 1 - In(2 - 2 * t) / 2;
        }
        static float OutBounce(float x)
        {
            const float n = 7.5625f, d = 2.75f;
            if (x < 1 / d) return n * x * x;
            if (x < 2 / d) { x -= 1.5f / d; return n * x * x + 0.75f; }
            if (x < 2.5 / d) { x -= 2.25f / d; return n * x * x + 0.9375f; }
            x -= 2.625f / d; return n * x * x + 0.984375f;
        }
        internal void Update(float dt)
        {
            if (!active || !playing || complete) return;
            if (delayElapsed < delay) { delayElapsed += dt; if (delayElapsed < delay) return; dt = delayElapsed - delay; }
            if (!started) { started = true; Begin(); onStart?.Invoke(); onPlay?.Invoke(); }
            elapsed += dt;
            while (elapsed >= duration - 1e-5f)
            {
                if (loops != -1 && completedLoops + 1 >= loops) { Finish(); return; }
                completedLoops++; elapsed = duration > 0 ? elapsed - duration : 0;
                onStepComplete?.Invoke();
                if (duration <= 0) break;
            }
            Apply(Value(completedLoops, duration > 0 ? elapsed / duration : 1)); onUpdate?.Invoke();
        }
        internal void Finish()
        {
            if (!started) { started = true; Begin(); onStart?.Invoke(); }
            completedLoops = loops == -1 ? completedLoops : loops - 1; elapsed = duration; complete = true;
            Apply(Value(completedLoops, 1)); onUpdate?.Invoke(); onStepComplete?.Invoke(); onComplete?.Invoke();
            if (autoKill) Kill(false);
        }
        internal void Kill(bool completeFirst)
        {
            if (!active) return;
            if (completeFirst && !complete) { bool k = autoKill; autoKill = false; Finish(); autoKill = k; }
            active = false; onKill?.Invoke();
        }
    }
    public abstract class Tweener : Tween { }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();
        public static Ease defaultEaseType = Ease.OutQuad;
        public static float timeScale = 1f;
        internal static void Tick()
        {
            foreach (var t in tweens.ToArray())
            {
                if (t.target is UnityEngine.Object o && !o) { t.Kill(false); continue; }
                try { t.Update((t.independent ? Time.unscaledDeltaTime : Time.deltaTime) * timeScale * t.timeScale); }
                catch (Exception e) { Host.Error(e); t.Kill(false); }
            }
            tweens.RemoveAll(t => !t.active);
        }
        internal static TweenerCore<T1, T2, TP> Make<T1, T2, TP>(DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration,
            Func<T1, T2> toT2, Func<T2, T2, float, T1> lerp, Func<T2, T2, T2> add) where TP : struct
        {
            var t = new TweenerCore<T1, T2, TP> { getter = getter, setter = setter, endValue = endValue, duration = duration, toT2 = toT2, lerp = lerp, add = add };
            tweens.Add(t); return t;
        }
        public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
            Make<float, float, FloatOptions>(getter, setter, endValue, duration, v => v, (a, b, f) => a + (b - a) * f, (a, b) => a + b);
        public static TweenerCore<int, int, NoOptions> To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration) =>
            Make<int, int, NoOptions>(getter, setter, endValue, duration, v => v, (a, b, f) => (int)Math.Round(a + (b - a) * f), (a, b) => a + b);
        public static TweenerCore<Vector3, Vector3, VectorOptions> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration) =>
            Make<Vector3, Vector3, VectorOptions>(getter, setter, endValue, duration, v => v, Vector3.LerpUnclamped, (a, b) => a + b);
        public static TweenerCore<Vector2, Vector2, VectorOptions> To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration) =>
            Make<Vector2, Vector2, VectorOptions>(getter, setter, endValue, duration, v => v, Vector2.LerpUnclamped, (a, b) => a + b);
        public static TweenerCore<Color, Color, ColorOptions> To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration) =>
            Make<Color, Color, ColorOptions>(getter, setter, endValue, duration, v => v, Color.LerpUnclamped, (a, b) => a + b);
        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> To(DOGetter<Quaternion> getter, DOSetter<Quaternion> setter, Vector3 endValue, float duration) =>
            Rot(getter, setter, endValue, duration, RotateMode.Fast);
        internal static TweenerCore<Quaternion, Vector3, QuaternionOptions> Rot(DOGetter<Quaternion> getter, DOSetter<Quaternion> setter, Vector3 endValue, float duration, RotateMode mode)
        {
            var t = Make<Quaternion, Vector3, QuaternionOptions>(getter, setter, endValue, duration, q => q.eulerAngles,
                (a, b, f) => Quaternion.Euler(a + (mode == RotateMode.Fast ? new Vector3(Mathf.DeltaAngle(a.x, b.x), Mathf.DeltaAngle(a.y, b.y), Mathf.DeltaAngle(a.z, b.z)) : b - a) * f), (a, b) => a + b);
            t.plugOptions.rotateMode = mode; return t;
        }
        public static int Kill(object targetOrId, bool complete = false)
        {
            int n = 0;
            foreach (var t in tweens.ToArray()) if (t.active && (Equals(t.target, targetOrId) || Equals(t.id, targetOrId))) { t.Kill(complete); n++; }
            return n;
        }
        public static int KillAll(bool complete = false) { int n = 0; foreach (var t in tweens.ToArray()) if (t.active) { t.Kill(complete); n++; } return n; }
        public static int Complete(object targetOrId) { int n = 0; foreach (var t in tweens.ToArray()) if (t.active && (Equals(t.target, targetOrId) || Equals(t.id, targetOrId))) { t.Finish(); n++; } return n; }
        public static bool IsTweening(object targetOrId) => tweens.Exists(t => t.active && t.playing && (Equals(t.target, targetOrId) || Equals(t.id, targetOrId)));
        public static int TotalPlayingTweens() => tweens.FindAll(t => t.active && t.playing).Count;
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetEase<T>(this T t, Ease ease, float overshoot) where T : Tween { t.ease = ease; t.overshoot = overshoot; return t; }
        public static T SetEase<T>(this T t, AnimationCurve animCurve) where T : Tween { t.ease = Ease.INTERNAL_Custom; t.curve = animCurve; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.independent = isIndependentUpdate; return t; }
        public static T SetUpdate<T>(this T t, UpdateType updateType, bool isIndependentUpdate = false) where T : Tween { t.independent = isIndependentUpdate; return t; }
        public static T SetTarget<T>(this T t, object target) where T : Tween { t.target = target; return t; }
        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween { t.autoKill = autoKillOnCompletion; return t; }
        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween { t.relative = isRelative; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
        public static T OnPlay<T>(this T t, TweenCallback action) where T : Tween { t.onPlay = action; return t; }
        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween { t.onKill = action; return t; }
        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween { t.onStepComplete = action; return t; }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false) => t.Kill(complete);
        public static void Complete(this Tween t) { if (t.active) t.Finish(); }
        public static T Play<T>(this T t) where T : Tween { t.playing = true; return t; }
        public static T Pause<T>(this T t) where T : Tween { t.playing = false; return t; }
        public static void TogglePause(this Tween t) => t.playing = !t.playing;
        public static void Restart(this Tween t, bool includeDelay = true)
        {
            if (!t.active) return;
            if (t.started) t.Apply(0);
            t.elapsed = 0; t.completedLoops = 0; t.complete = false; t.playing = true; if (includeDelay) t.delayElapsed = 0;
        }
        public static bool IsActive(this Tween t) => t != null && t.active;
        public static bool IsPlaying(this Tween t) => t.active && t.playing && !t.complete;
        public static bool IsComplete(this Tween t) => t.complete;
        public static float Duration(this Tween t, bool includeLoops = true) => includeLoops ? (t.loops == -1 ? float.PositiveInfinity : t.duration * t.loops) : t.duration;
        public static float Elapsed(this Tween t, bool includeLoops = true) => includeLoops ? t.elapsed + t.completedLoops * t.duration : t.elapsed;
        public static float ElapsedPercentage(this Tween t, bool includeLoops = true) => t.Duration(includeLoops) > 0 ? t.Elapsed(includeLoops) / t.Duration(includeLoops) : 1;
        public static int CompletedLoops(this Tween t) => t.completedLoops;
    }

    public static class ShortcutExtensions
    {
        static T On<T>(T t, object target) where T : Tween { t.target = target; return t; }
        static DOSetter<Vector3> Axis(DOSetter<Vector3> set, DOGetter<Vector3> get, int axis) => v => { var p = get(); p[axis] = v[axis]; set(p); };
        static Vector3 At(int axis, float v) { var r = Vector3.zero; r[axis] = v; return r; }
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
            On(DOTween.To(() => target.position, x => target.position = x, endValue, duration), target);
        static TweenerCore<Vector3, Vector3, VectorOptions> MoveAxis(Transform target, int axis, float endValue, float duration, bool local)
        {
            DOGetter<Vector3> g = local ? () => target.localPosition : () => target.position;
            DOSetter<Vector3> s = local ? x => target.localPosition = x : x => target.position = x;
            var t = DOTween.To(g, Axis(s, g, axis), At(axis, endValue), duration);
            return On(t, target);
        }
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveX(this Transform target, float endValue, float duration, bool snapping = false) => MoveAxis(target, 0, endValue, duration, false);
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveY(this Transform target, float endValue, float duration, bool snapping = false) => MoveAxis(target, 1, endValue, duration, false);
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveZ(this Transform target, float endValue, float duration, bool snapping = false) => MoveAxis(target, 2, endValue, duration, false);
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
            On(DOTween.To(() => target.localPosition, x => target.localPosition = x, endValue, duration), target);
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false) => MoveAxis(target, 0, endValue, duration, true);
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false) => MoveAxis(target, 1, endValue, duration, true);
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveZ(this Transform target, float endValue, float duration, bool snapping = false) => MoveAxis(target, 2, endValue, duration, true);
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration) =>
            On(DOTween.To(() => target.localScale, x => target.localScale = x, endValue, duration), target);
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration) => target.DOScale(Vector3.one * endValue, duration);
        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            On(DOTween.Rot(() => target.rotation, x => target.rotation = x, endValue, duration, mode), target);
        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            On(DOTween.Rot(() => target.localRotation, x => target.localRotation = x, endValue, duration, mode), target);
        static Tweener Punch(Transform target, DOGetter<Vector3> g, DOSetter<Vector3> s, Vector3 punch, float duration, int vibrato, float elasticity)
        {
            var t = DOTween.Make<Vector3, Vector3, VectorOptions>(g, s, punch, duration, v => v,
                (a, b, f) => a + b * ((float)Math.Sin(f * Math.PI * Math.Max(1, vibrato)) * (1 - f) * (f < 1f / Math.Max(1, vibrato) ? 1 : Math.Max(elasticity, 0.0001f))), (a, b) => b);
            t.ease = Ease.Linear; return On(t, target);
        }
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f) =>
            Punch(target, () => target.localScale, x => target.localScale = x, punch, duration, vibrato, elasticity);
        public static Tweener DOPunchPosition(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f, bool snapping = false) =>
            Punch(target, () => target.localPosition, x => target.localPosition = x, punch, duration, vibrato, elasticity);
        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);
        public static int DOKill(this Material target, bool complete = false) => DOTween.Kill(target, complete);
    }
}
