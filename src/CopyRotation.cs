/*
 * Each LateUpdate, after Update movement has run, sets this object's world rotation to the
 * target's.
 */
using UnityEngine;

public class CopyRotation : MonoBehaviour
{

    public Transform target;

    private void LateUpdate()
    {
        UpdateRot();
    }

    void UpdateRot()
    {
        transform.rotation = target.rotation;
    }
}
