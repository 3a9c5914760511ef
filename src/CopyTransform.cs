/*
 * Every Update copies the target's world position, rotation or both onto this object, each
 * controlled by its own flag; targetTransform must be assigned.
 */
using UnityEngine;

public class CopyTransform : MonoBehaviour
{
    public Transform targetTransform;

    public bool followPosition, followRotation;

    void Update()
    {
        FollowPosition();
        FollowRotation();
    }

    void FollowPosition()
    {
        if (followPosition)
        {
            transform.position = targetTransform.position;
        }
    }

    void FollowRotation()
    {
        if (followRotation)
        {
            transform.rotation = targetTransform.rotation;
        }
    }
}
