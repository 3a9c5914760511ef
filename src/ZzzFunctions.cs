/*
 * Coroutine that lerps a transform's localScale over time seconds, one step per frame, ending
 * exactly on the target.
 */
using System.Collections;
using UnityEngine;

public static class ZzzFunctions
{
    public static class SetSingleton
    {
        public static IEnumerator ScaleSingleton(Transform target, Vector3 from, Vector3 to, float time)
        {
            for (float t = 0f; t < time; t += Time.deltaTime)
            {
                target.localScale = Vector3.Lerp(from, to, t / time);
                yield return null;
            }
            // Snaps to the target; with time 0 or less the loop never runs.
            target.localScale = to;
        }
    }
}
