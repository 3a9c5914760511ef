/*
 * Moves the object back and forth around its local position from Start. The phase grows by speed
 * per second. Sine maps it into 0..1, which lerps between startPos minus amplitude and startPos
 * plus amplitude. One full cycle therefore takes 2π/speed seconds.
 */
using UnityEngine;

public class SinMovement : MonoBehaviour
{
    public float speed;
    public Vector3 amplitude;

    private Vector3 startPos;

    private float time;
    private float sinValue;

    private void Start()
    {
        startPos = transform.localPosition;
    }

    // Update is called once per frame
    void Update()
    {
        UpdateTime();
        UpdateSinValue();
        UpdatePosition();
    }

    private void UpdateTime()
    {
        time += speed * Time.deltaTime;
    }

    private void UpdateSinValue()
    {
        // Example: at time 0 the value is 0.5, the start position. At time π/2 it is 1, startPos
        // plus amplitude.
        sinValue = Mathf.Sin(time) * 0.5f + 0.5f;
    }

    private void UpdatePosition()
    {
        Vector3 newPosition = Vector3.Lerp(startPos - amplitude, startPos + amplitude, sinValue);
        transform.localPosition = newPosition;
    }
}
