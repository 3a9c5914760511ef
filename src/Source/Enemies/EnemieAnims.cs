/*
 * Tracks elapsed time per named animation and drives the Animator. Update advances each entry's
 * time, capped at its length; PlayAnimOnce crossfades and raises inTransition for a fixed number
 * of seconds.
 */
using System;
using System.Collections;
using UnityEngine;

public class EnemieAnims : MonoBehaviour
{
    public Animator animator;
    public EnemieAnim[] anims;

    [Space(15)]
    [Header("Debug")]
    public bool inTransition;

    void Update()
    {
        foreach (EnemieAnim anim in anims)
        {
            // Length 1.5, time 1.49 and a 0.02 s frame give 1.5, not 1.51.
            anim.currTime = Mathf.Min(anim.currTime + Time.deltaTime, anim.animationLenth);
        }
    }

    public EnemieAnim GetAnim(string animName)
    {
        return Array.Find(anims, anim => anim.animName == animName);
    }

    public void ResetTimeValue(string animName)
    {
        // GetAnim gives null for an unknown name, so this throws NullReferenceException then.
        GetAnim(animName).currTime = 0f;
    }

    public void ClampAnimationOnEnd()
    {
        foreach (EnemieAnim anim in anims)
        {
            anim.currTime = anim.animationLenth;
        }
    }

    public void SetTimePercentTrans(string animName, float percent, float transSpeed)
    {
        // transSpeed 4 gives a crossfade of 0.25 of the state's length; percent is the normalized
        // start offset.
        animator.CrossFade(animName, 1f / transSpeed, 0, percent);
    }

    public void PlayAnimOnce(string animName, float time, float transitionDuration, float timeOffset)
    {
        StartCoroutine(PlayAnimOnceRoutine(animName, time, transitionDuration, timeOffset));
    }

    /// <summary>
    /// Overlapping calls each clear inTransition when their own wait ends, so an earlier call can
    /// clear it while a later one still runs.
    /// </summary>
    IEnumerator PlayAnimOnceRoutine(string animName, float time, float transitionDuration, float timeOffset)
    {
        inTransition = true;
        animator.CrossFadeInFixedTime(animName, transitionDuration, 0, timeOffset);
        yield return new WaitForSeconds(time);
        inTransition = false;
    }
}
