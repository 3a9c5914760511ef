/*
 * Spins the object every frame by dir times mul degrees per second in the chosen space. ResetRot
 * restores the rotation recorded in Start. rotationSpeed only sets mul.
 */
using UnityEngine;

public class Rotator : MonoBehaviour
{
    public Vector3 dir;
    public Space space;
    public float mul;
    public float rotationSpeed { set => mul = value; }

    private Quaternion startRot;

    private void Start()
    {
        startRot = transform.rotation;
    }

    void Update()
    {
        transform.Rotate(dir * Time.deltaTime * mul, space);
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
