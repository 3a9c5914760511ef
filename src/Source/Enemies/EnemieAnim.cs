/*
 * Serializable record of an animation name, its length and elapsed time.
 */
using System;

[Serializable]
public class EnemieAnim
{
    public string animName;
    public float animationLenth;
    public float currTime;
}
