/*
 * Spins the object while active. Unless constSpeed is set, it ramps currSpeed up toward speed.
 * Init runs on the first of Start, Update or SetActive, so SetActive can be called before Start
 * has run. Each active frame first raises currSpeed and then rotates by dir times currSpeed.
 * Switching off resets currSpeed to its starting value but leaves the rotation where it stopped.
 */
using UnityEngine;

public class RotatorCustom : MonoBehaviour
{
    public Vector3 dir;
    public Space space;
    public float speed;
    [Header("CustomSettings")]
    [Space(15)]
    public bool constSpeed;
    public bool zeroSpeedOnStart;
    public bool activeOnStart;
    public float speedIncrPerSec;

    [Header("CustomSettings")]
    [Space(15)]
    public float currSpeed;
    public bool isActive;

    private bool inited;
    private Quaternion startRot;

    private void Start()
    {
        if (!inited)
        {
            Init();
        }
    }

    private void Init()
    {
        inited = true;

        startRot = transform.rotation;
        isActive = activeOnStart;

        // The starting speed is speed, except when it ramps and zeroSpeedOnStart asks it to start
        // from 0.
        if (constSpeed)
        {
            currSpeed = speed;
        }
        else
        {
            if (zeroSpeedOnStart)
            {
                currSpeed = 0;
            }
            else
            {
                currSpeed = speed;
            }
        }
    }

    void Update()
    {
        if (!inited)
        {
            Init();
        }

        if (isActive)
        {
            IncreaseSpeed();
            Rotate();
        }
    }

    private void IncreaseSpeed()
    {
        if (constSpeed)
        {
            return;
        }

        // Speed clamps to speed once it reaches or passes it. Example: with speed 90 and
        // speedIncrPerSec 30, starting from 0, it takes about three seconds of active frames to
        // reach full speed.
        if (currSpeed >= speed)
        {
            currSpeed = speed;
            return;
        }

        currSpeed += speedIncrPerSec * Time.deltaTime;
    }

    private void Rotate()
    {
        if (!inited)
        {
            Init();
        }

        transform.Rotate(dir * Time.deltaTime * currSpeed, space);
    }

    public void SetActive(bool value)
    {
        if (!inited)
        {
            Init();
        }

        isActive = value;
        // Only switching off resets the speed, so a later SetActive(true) ramps up from 0 again
        // when zeroSpeedOnStart is set.
        if (!value)
        {
            if (constSpeed)
            {
                currSpeed = speed;
            }
            else
            {
                if (zeroSpeedOnStart)
                {
                    currSpeed = 0;
                }
                else
                {
                    currSpeed = speed;
                }
            }
        }
    }

    public void ResetRot()
    {
        if(startRot == null)
        {
            return;
        }

        transform.rotation = startRot;
    }
}
