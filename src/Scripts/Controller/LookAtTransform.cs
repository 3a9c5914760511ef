/*
 * Copies a target's world rotation onto this object every LateUpdate, also in edit mode,
 * optionally taking the main camera as the target.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LookAtTransform : MonoBehaviour
{
    public Transform target;

    [Space(15)]
    public bool mainCamera;

    private void Start()
    {
        if (mainCamera)
        {
            target = Camera.main.transform;
        }
    }

    private void OnEnable()
    {
        if (!target && mainCamera)
        {
            if (Camera.main != null) target = Camera.main.transform;
            else Debug.LogWarning(string.Format("Object {0} has null camera", name));
        }
    }

    private void LateUpdate()
    {
        if (transform.parent == null)
        {
            if (target != null) transform.rotation = target.rotation;
        }
        else
        {
            // Parent rotation times its inverse is the identity, so this also assigns
            // target.rotation as it is.
            if (target != null) transform.rotation = (transform.parent.rotation * Quaternion.Inverse(transform.parent.rotation)) * target.rotation;
        }
    }
}
