// Stand-in for UnityEngine.Animator (its controller's clips give a state's length) and ParticleSystem: records of the state played, the bools set and the plays.
using System.Collections.Generic;
namespace UnityEngine;

public struct AnimatorStateInfo { public float length; }
public class AnimationClip : Object { public float length { get; set; } }
public class RuntimeAnimatorController : Object { public AnimationClip[] animationClips = new AnimationClip[0]; }

public class Animator : Behaviour
{
    [NoCopy] readonly Dictionary<string, bool> bools = new();
    public RuntimeAnimatorController runtimeAnimatorController;
    public string playedState { get; private set; }
    // The played state's length: its clip of that name in the controller, 0 without one.
    public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
        new() { length = System.Array.Find(runtimeAnimatorController ? runtimeAnimatorController.animationClips : new AnimationClip[0], c => c.name == playedState)?.length ?? 0f };
    public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) => playedState = stateName;
    public void CrossFade(string stateName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = float.NegativeInfinity, float normalizedTransitionTime = 0f) => playedState = stateName;
    public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration, int layer = -1, float fixedTimeOffset = 0f, float normalizedTransitionTime = 0f) => playedState = stateName;
    public void SetBool(string name, bool value) => bools[name] = value;
    public bool GetBool(string name) => bools.GetValueOrDefault(name);
}

public class ParticleSystem : Component
{
    public int playCount { get; private set; }
    /// <summary>
    /// Only counts calls in this stub; Unity's Play starts the system emitting.
    /// </summary>
    public void Play() => playCount++;
}
