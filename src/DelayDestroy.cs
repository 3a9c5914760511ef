/*
 * Destroys its own GameObject once delay seconds of scaled game time have passed after Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DelayDestroy : MonoBehaviour
{
    public float delay;


    private void Start()
    {
        StartCoroutine(DelayRoutine());
    }

    private IEnumerator DelayRoutine()
    {
        yield return new WaitForSeconds(delay);
        Destroy(gameObject);
    }
}
