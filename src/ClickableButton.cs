/*
 * Wraps a UI Button so a click fires OnClick plus optional sound and haptic feedback, then after
 * delay seconds fires AfterDelay and customAfterDelay. The static pressed flag is shared by every
 * instance, so while any button waits out its delay all ClickableButtons ignore clicks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UltEvents;

public class ClickableButton : MonoBehaviour
{
    public UnityEvent OnClick;
    public float delay;
    public UnityEvent AfterDelay;
    public UltEvent customAfterDelay;
    public static bool pressed;

    public bool sound;
    public bool haptic;
    public iOSHapticFeedback.iOSFeedbackType hapticType;

    Button button;
    bool isWaitingDelay;

    private void Awake()
    {
        button = GetComponent<Button>();        
    }

    private void OnEnable()
    {
        // Added on enable and removed on disable so re-enabling does not stack duplicate handlers;
        // RemoveAllListeners also drops listeners added elsewhere.
        button.onClick.AddListener(OnClickFunc);
    }

    private void OnDisable()
    {
        button.onClick.RemoveAllListeners();

        // Disabling stops the delay coroutine, so the shared lock is released here; otherwise
        // pressed would stay true and no button would respond again.
        if (isWaitingDelay) pressed = isWaitingDelay = false;
    }

    void OnClickFunc()
    {
        if(pressed == true)
        {
            return;
        }

        OnClick.Invoke();

        StartCoroutine(ClickCoroutine());

        if (sound)
        {
            ManagersHolder.instance.audioManager.PlayOneShot(13, Vector3.zero, null, 0, 1);
        }

        if (haptic)
        {
            iOSHapticFeedback.Instance.Trigger(hapticType);
        }
    }

    IEnumerator SoundRoutine()
    {
        ManagersHolder.instance.audioManager.PlayOneShot(14, Vector3.zero, null, 0, 1);

        float length = ManagersHolder.instance.audioManager.PlayOneShot(13, Vector3.zero, null, 0, 1).length;

        yield return new WaitForSeconds(length);
    }

    IEnumerator ClickCoroutine()
    {
        // Locks every button for the delay; with delay 0 the lock still lasts until the next
        // frame.
        pressed = isWaitingDelay = true;

        yield return new WaitForSeconds(delay);

        pressed = isWaitingDelay = false;

        AfterDelay.Invoke();
        customAfterDelay.Invoke();
    }
}
