/*
 * Component with empty Start and Update methods, so it does nothing at runtime.
 */
using UnityEngine;
using UltEvents;

public class DelayedEvents : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
    }
}
