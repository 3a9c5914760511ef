// Stand-in for UnityEngine.Animator and ParticleSystem: records of the states played, parameters set and emission.
using System.Collections.Generic;
namespace UnityEngine
{
    public class RuntimeAnimatorController : Object { public AnimationClip[] animationClips = new AnimationClip[0]; }
    public class AnimationClip : Object { public float length = 1f; public bool isLooping; }

    public struct AnimatorStateInfo
    {
        internal string state; internal float start, len, spd;
        public bool IsName(string name) => state == name || state != null && state.EndsWith("." + name);
        public int shortNameHash => Animator.StringToHash(state ?? "");
        public float length => len;
        public float normalizedTime => len > 0 ? ((float)Time.timeAsDouble - start) * spd / len : 0;
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1f;
        public bool applyRootMotion;
        [NoCopy] readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        [NoCopy] float stateStart;
        /// <summary>Name of the state last passed to Play/CrossFade (host readback).</summary>
        public string playedState { get; private set; }
        /// <summary>Triggers set and not yet reset, in order (host readback).</summary>
        [NoCopy] public readonly List<string> triggers = new List<string>();
        public static int StringToHash(string name) { unchecked { int h = 0; foreach (char c in name) h = h * 31 + c; return h; } }
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            playedState = stateName;
            float len = 1f;
            if (runtimeAnimatorController != null) foreach (var c in runtimeAnimatorController.animationClips) if (c != null && c.name == stateName) len = c.length;
            stateStart = (float)Time.timeAsDouble - (float.IsInfinity(normalizedTime) ? 0 : normalizedTime * len / (speed == 0 ? 1 : speed));
        }
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = float.NegativeInfinity, float normalizedTransitionTime = 0f) => Play(stateName, layer, normalizedTimeOffset);
        public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration, int layer = -1, float fixedTimeOffset = 0f) { Play(stateName, layer); stateStart -= fixedTimeOffset / (speed == 0 ? 1 : speed); }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            float len = 1f;
            if (runtimeAnimatorController != null) foreach (var c in runtimeAnimatorController.animationClips) if (c != null && c.name == playedState) len = c.length;
            return new AnimatorStateInfo { state = playedState, start = stateStart, len = len, spd = speed };
        }
        public void SetTrigger(string name) { parameters[name] = true; triggers.Add(name); }
        public void ResetTrigger(string name) { parameters[name] = false; triggers.Remove(name); }
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && v is bool b && b;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public float GetFloat(string name) => parameters.TryGetValue(name, out var v) && v is float f ? f : 0f;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public int GetInteger(string name) => parameters.TryGetValue(name, out var v) && v is int i ? i : 0;
        public void Rebind() { parameters.Clear(); triggers.Clear(); playedState = null; }
        public void Update(float deltaTime) => stateStart -= deltaTime;
    }

    public class ParticleSystem : Component
    {
        public struct MainModule
        {
            internal ParticleSystem ps;
            public float duration { get => ps.duration; set => ps.duration = value; }
            public bool loop { get => ps.loop; set => ps.loop = value; }
            public float simulationSpeed { get => ps.simulationSpeed; set => ps.simulationSpeed = value; }
            public MinMaxGradient startColor { get => ps.startColor; set => ps.startColor = value; }
        }
        public struct MinMaxGradient
        {
            public Color color;
            public MinMaxGradient(Color color) { this.color = color; }
            public static implicit operator MinMaxGradient(Color c) => new MinMaxGradient(c);
        }
        [System.Serializable] public struct Settings { }
        internal float duration = 5f, simulationSpeed = 1f; internal bool loop = true; internal MinMaxGradient startColor = Color.white;
        public bool playOnAwake = true;
        [NoCopy] bool playing, paused; [NoCopy] double started;
        public int playCount { get; private set; }
        public int emitted { get; private set; }
        public MainModule main => new MainModule { ps = this };
        public bool isPlaying => playing && !paused && (loop || Time.timeAsDouble - started < duration);
        public bool isStopped => !playing;
        public bool isPaused => paused;
        public void Play() => Play(true);
        public void Play(bool withChildren) { Each(withChildren, p => { p.playing = true; p.paused = false; p.started = Time.timeAsDouble; p.playCount++; }); }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren) => Each(withChildren, p => p.playing = false);
        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior) => Stop(withChildren);
        public void Pause(bool withChildren = true) => Each(withChildren, p => p.paused = true);
        public void Clear(bool withChildren = true) => Each(withChildren, p => p.emitted = 0);
        public void Emit(int count) => emitted += count;
        void Each(bool children, System.Action<ParticleSystem> a) { if (children) foreach (var p in GetComponentsInChildren<ParticleSystem>(true)) a(p); else a(this); }
    }
    public enum ParticleSystemStopBehavior { StopEmittingAndClear, StopEmitting }
}
