using System;
using UnityEngine;
using System.Collections;

public class DeltaTimeController : MonoBehaviour
{
    public string key;

    public float deltaTime;
    public double deltaTimeAfterPause;


    private Action afterLostFocusHandler;
    public event Action onAfterLostFocus
    {
        add { afterLostFocusHandler += value; }
        remove { afterLostFocusHandler -= value; }
    }

    private bool lostFocus;

    public void Init()
    {
    }

    void Update()
    {
    }

    private void OnApplicationFocus(bool focus)
    {
    }

    private IEnumerator TimeSaveRoutine()
    {
        return null;
    }

    private void SetDeltaTimeAfterPause()
    {
    }

    private void SetDeltaTime()
    {
    }
}
