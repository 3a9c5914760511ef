/*
 * Drives a Cinemachine virtual camera between framing presets. Start fetches the transposer and
 * composer and applies the inspector settings. SetFollowCameraSettings and
 * SetLastFollowCameraSettings stop any running transition, capture the current lens and offsets
 * into a temporary settings object and start TransitionRoutine. While a transition runs, Update
 * keeps the object aimed near the current target; once the 1200-frame loop ends, the stoped flag
 * keeps that aiming going until the next settings change.
 */
using System.Collections;
using System.Collections.Generic;

using Cinemachine;

using UnityEngine;

public class FollowCamera : MonoBehaviour
{
    public static FollowCamera instance;
    public FollowCameraSettings followCameraSettings;
    CinemachineVirtualCamera cinemachineVirtualCamera;
    CinemachineTransposer cinemachineTransposer;
    CinemachineComposer cinemachineComposer;

    /// <summary>
    /// currFollowCameraSettings is the preset whose followTransform Update aims at;
    /// lastFollowCameraSettings keeps the inspector preset from Start and is the return target of
    /// SetLastFollowCameraSettings.
    /// </summary>
    FollowCameraSettings currFollowCameraSettings;
    FollowCameraSettings lastFollowCameraSettings;
    public Camera camera;
    float transitionTime;
    Vector3 targetFollowOffset;
    float targetDist;
    Vector3 targetTrackedObjectOffset;

    bool stoped;
    bool isInTransition;

    void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        // Needs a CinemachineVirtualCamera on this object with transposer and composer stages;
        // without them the component fields are null and the assignments below throw.
        cinemachineVirtualCamera = GetComponent<CinemachineVirtualCamera>();
        cinemachineTransposer = cinemachineVirtualCamera.GetCinemachineComponent<CinemachineTransposer>();
        cinemachineComposer = cinemachineVirtualCamera.GetCinemachineComponent<CinemachineComposer>();

        currFollowCameraSettings = followCameraSettings;
        lastFollowCameraSettings = followCameraSettings;

        cinemachineTransposer.m_FollowOffset = followCameraSettings.followOffset;
        cinemachineVirtualCamera.m_Lens.FieldOfView = followCameraSettings.cameraFov;
        cinemachineComposer.m_TrackedObjectOffset = followCameraSettings.cameraOffset;
    }

    // Update is called once per frame
    void Update()
    {
        if (isInTransition)
        {
            Vector3 fromPos = camera.transform.position;
            Vector3 lookToPos = currFollowCameraSettings.followTransform.position;
            // The direction is measured from the separate camera's position, and the look point
            // sits one unit short of the target along that line.
            Vector3 dirCamToTarget = (lookToPos - fromPos).normalized;

            transform.LookAt(lookToPos - dirCamToTarget * 1f);
        }

        if (stoped)
        {
            Vector3 fromPos =  camera.transform.position;
            Vector3 lookToPos = currFollowCameraSettings.followTransform.position;
            Vector3 dirCamToTarget = (lookToPos - fromPos).normalized;

            transform.LookAt(lookToPos - dirCamToTarget * 1f);

            return;
        }

    }

    public void SetFollowCameraSettings(FollowCameraSettings roomFollowCameraSettings)
    {
        stoped = false;

        // Stops the previous transition so two coroutines do not write the same lens and offset
        // fields at once.
        StopAllCoroutines();

        // Only followTransform of this temporary object is read by TransitionRoutine, which
        // destroys it after the initial LookAt.
        FollowCameraSettings oldSettings = ScriptableObject.CreateInstance<FollowCameraSettings>();
        oldSettings.followOffset = cinemachineTransposer.m_FollowOffset;
        oldSettings.cameraFov = cinemachineVirtualCamera.m_Lens.FieldOfView;
        oldSettings.cameraOffset = cinemachineComposer.m_TrackedObjectOffset;
        oldSettings.followTransform = transform;

        currFollowCameraSettings = roomFollowCameraSettings;
        StartCoroutine(TransitionRoutine(oldSettings, roomFollowCameraSettings));
    }

    public void SetLastFollowCameraSettings()
    {
        stoped = false;

        StopAllCoroutines();

        FollowCameraSettings oldSettings = ScriptableObject.CreateInstance<FollowCameraSettings>();
        oldSettings.followOffset = cinemachineTransposer.m_FollowOffset;
        oldSettings.cameraFov = cinemachineVirtualCamera.m_Lens.FieldOfView;
        oldSettings.cameraOffset = cinemachineComposer.m_TrackedObjectOffset;
        // Unlike SetFollowCameraSettings, the starting look target here is the outgoing preset's
        // follow target.
        oldSettings.followTransform = currFollowCameraSettings.followTransform;

        currFollowCameraSettings = lastFollowCameraSettings;

        StartCoroutine(TransitionRoutine(oldSettings, lastFollowCameraSettings));
    }

    IEnumerator TransitionRoutine(FollowCameraSettings oldSettings, FollowCameraSettings newSettings)
    {
        // Reset so Progress measures elapsed time from the start of this transition.
        transitionTime = 0;

        transform.LookAt(oldSettings.followTransform);
        Destroy(oldSettings);
        transform.rotation = transform.rotation;
        transform.position = transform.position;
        cinemachineVirtualCamera.m_Lens.FieldOfView = cinemachineVirtualCamera.m_Lens.FieldOfView;
        isInTransition = true;

        // Runs a fixed 1200 frames however quickly the values settle. Position and rotation step
        // by a smootherstep of 30 times deltaTime: at 60 fps t is 0.5, which smootherstep keeps at
        // 0.5, so half the remaining gap closes each frame; at 30 fps or slower t reaches 1 and
        // they snap to the target.
        for (int i = 0; i < 1200; i++)
        {
            print("frame" + i + ":" + transform.position);
            // Lerp the position to the target position given to us
            transform.position = SmootherStep(transform.position, newSettings.followTransform.position, 30f * Time.deltaTime);
            // Lerp the rotation to target rotation given
            transform.rotation = SmootherStep(transform.rotation, Quaternion.Euler(newSettings.rotation), 30f * Time.deltaTime);
            // Increment the timer once per frame
            transitionTime += Time.deltaTime;

            // A fixed factor of 0.5 halves the remaining offset gap every frame regardless of
            // frame rate, e.g. a gap of 10 becomes 5 and then 2.5.
            cinemachineTransposer.m_FollowOffset = Vector3.Lerp(cinemachineTransposer.m_FollowOffset, newSettings.followOffset, 0.5f);
            print(newSettings.followOffset);
            // Frame-rate scaled: at 60 fps 3 times deltaTime is 0.05, so 5% of the remaining field
            // of view gap closes per frame.
            cinemachineVirtualCamera.m_Lens.FieldOfView = Mathf.Lerp(cinemachineVirtualCamera.m_Lens.FieldOfView, newSettings.cameraFov, 3f * Time.deltaTime);
            // Progress divides elapsed time by lerpSpeed, so lerpSpeed acts as a duration: with
            // lerpSpeed 2 the fraction is 0.5 after one second and reaches 1 after two, after
            // which Lerp clamps and the offset sits on the target.
            cinemachineComposer.m_TrackedObjectOffset = Vector3.Lerp(cinemachineComposer.m_TrackedObjectOffset, newSettings.cameraOffset, Progress(transitionTime, newSettings.lerpSpeed));

            // Yields once per loop, so each iteration corresponds to one rendered frame.
            yield return new WaitForEndOfFrame();
        }
        isInTransition = false;
        // Hands aiming over to the stoped branch in Update, which keeps tracking the target after
        // the transition.
        stoped = true;
    }

    public void SetActiveFollower(bool value)
    {
        // Toggles the GameObject holding the virtual camera, which is this object because the
        // component came from GetComponent.
        cinemachineVirtualCamera.gameObject.SetActive(value);
    }

    #region Easing Functions

    // Float Easing

    static float Progress(float elapsedTime, float transitionDuration)
    {
        // Returns an unclamped ratio; values above 1 are clamped by the Lerp calls that use it.
        return elapsedTime / transitionDuration;
    }

    // Rotator Easing

    static Quaternion SmootherStep(Quaternion a, Quaternion b, float progress)
    {
        // Nested form of 6t^5 - 15t^4 + 10t^3: 0 maps to 0, 0.5 to 0.5 and 1 to 1, with zero slope
        // at both ends.
        progress = progress * progress * progress * (progress * (6f * progress - 15f) + 10f);
        return Quaternion.Lerp(a, b, progress);
    }

    // Vector3 Easing

    static Vector3 SmootherStep(Vector3 a, Vector3 b, float progress)
    {
        progress = progress * progress * progress * (progress * (6f * progress - 15f) + 10f);
        return Vector3.Lerp(a, b, progress);
    }

    #endregion

    Vector3 SmoothEulerAngles(Vector3 angle1, Vector3 angle2, float time)
    {
        // Converts both Euler angle sets to quaternions and blends those instead of the raw angle
        // components, then returns the result as Euler angles.
        Quaternion quaternion = Quaternion.Euler(angle1);
        Quaternion quaternion2 = Quaternion.Euler(angle2);
        return Quaternion.Lerp(quaternion, quaternion2, time).eulerAngles;
    }
}
