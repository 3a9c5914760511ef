/*
 * Deactivates its GameObject delay seconds after each enabling. Re-enabling starts a fresh
 * countdown, and deactivating the object stops the running one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DelayDisable : MonoBehaviour
{
    public float delay;

    private bool started;

    private void Start()
    {

    }

    private void OnEnable()
    {
        StartCoroutine(DelayRoutine());
    }

    private IEnumerator DelayRoutine()
    {
        yield return new WaitForSeconds(delay);
        gameObject.SetActive(false);
    }
}
