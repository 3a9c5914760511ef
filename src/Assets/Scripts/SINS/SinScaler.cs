/*
 * While isActive, pulses localScale between startScale and targetScale, using sine mapped into
 * 0..1 as the lerp factor. The phase only advances while active. After SetActiveScaler(false) the
 * scale stays where it stopped, and resuming continues from that phase.
 */
using UnityEngine;

public class SinScaler : MonoBehaviour
{
    public Vector3 startScale;
    public Vector3 targetScale;
    public float speed;

    [Header("Debug")]
    [Space(15)]
    public bool isActive;

    private float time;
    private float sinValue;

    // Update is called once per frame
    void Update()
    {
        if (isActive)
        {
            UpdateTime();
            UpdateSinValue();
            UpdatePosition();
        }
    }

    private void UpdateTime()
    {
        time += speed * Time.deltaTime;
    }

    private void UpdateSinValue()
    {
        // Maps sine's -1..1 range into 0..1, so at phase 0 the scale is halfway between the two
        // scales.
        sinValue = Mathf.Sin(time) * 0.5f + 0.5f;
    }

    private void UpdatePosition()
    {
        Vector3 newScale = Vector3.Lerp(startScale, targetScale, sinValue);
        transform.localScale = newScale;
    }

    public void SetActiveScaler(bool value)
    {
        isActive = value;
    }
}
