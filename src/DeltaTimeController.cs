/*
 * Keeps a repeating countdown going even while the app is unfocused or closed. StartCalculate sets
 * the period and the remaining time. A coroutine stamps the current UTC ticks into PlayerPrefs
 * under key each real second while focused. On Init and on regaining focus, the seconds elapsed
 * since that stamp are subtracted and onAfterLostFocus fires. Update counts down with frame time
 * and wraps by adding respawnTime.
 */
using System;
using UnityEngine;
using System.Collections;

public class DeltaTimeController : MonoBehaviour
{
    public string key;

    public float respawnTime;
    public float deltaTime;
    public double deltaTimeAfterPause;


    private Action afterLostFocusHandler;
    public event Action onAfterLostFocus
    {
        add { afterLostFocusHandler += value; }
        remove { afterLostFocusHandler -= value; }
    }

    private bool lostFocus;

    public void StartCalculate(float respawnTime, float timer)
    {
        this.respawnTime = respawnTime;
        deltaTime = timer;
        Init();
    }

    public void Init()
    {
        SetDeltaTimeAfterPause();
        StartCoroutine(TimeSaveRoutine());
    }

    void Update()
    {
        // The countdown pauses while unfocused, so the catch-up on refocus does not count that
        // time twice.
        if (!lostFocus) SetDeltaTime();
    }

    private void OnApplicationFocus(bool focus)
    {
        lostFocus = !focus;
        if (focus) SetDeltaTimeAfterPause();
    }

    private IEnumerator TimeSaveRoutine()
    {
        while (true)
        {
            if (!lostFocus) PlayerPrefs.SetString(key, DateTime.UtcNow.Ticks.ToString());
            yield return new WaitForSecondsRealtime(1f);
        }
    }

    private void SetDeltaTimeAfterPause()
    {
        // With no stored stamp, as on a first run, there is no catch-up and the event is not
        // raised.
        if (!PlayerPrefs.HasKey(key)) return;
        // For example, with a stamp 90 seconds old and deltaTime 30, deltaTime becomes -60.
        deltaTimeAfterPause = (DateTime.UtcNow - new DateTime(long.Parse(PlayerPrefs.GetString(key, "0")))).TotalSeconds;
        deltaTime -= (float)deltaTimeAfterPause;
        afterLostFocusHandler?.Invoke();
    }

    private void SetDeltaTime()
    {
        deltaTime -= Time.deltaTime;
        // Only one period is added per frame. For example, -250 with respawnTime 100 becomes -150,
        // then -50, then about 50 over three frames.
        if (deltaTime <= 0f) deltaTime += respawnTime;
    }
}
