/*
 * Stores camera follow values as a ScriptableObject asset: offsets, field of view, rotation, lerp
 * speed, and defaults for angle, distance and tracking offset.
 */
using UnityEngine;

[System.Serializable]
public class FollowCameraSettings : ScriptableObject
{
    public Vector3 followOffset;
    public float cameraFov;
    public Vector3 cameraOffset;
    public Transform followTransform;
    public Vector3 rotation;
    public float lerpSpeed;

    public Vector3 angle = new Vector3(90,0,0);
    public float distance = 5f;
    public Vector3 targetTrackedObjectOffset = new Vector3(0, 0.15f, 0);

    [Space(5)]
    //Изменение настроек
    public float changeTime = 1.5f; //Время, за которое настройка изменится с prev на new
    /// <summary>
    /// Shapes the progress of that change over changeTime.
    /// </summary>
    public AnimationCurve changeCurve;
}
