/*
 * Copies its inspector list of named haptic clips into a static field on Awake; the static field
 * refers to the same list object.
 */
using System.Collections.Generic;
using UnityEngine;

public class VibrationsEditorController : MonoBehaviour
{
    [System.Serializable]
    public class VibrationClip
    {
        public string name;
        public iOSHapticFeedback.iOSFeedbackType type;
    }

    public List<VibrationClip> clips;

    public static List<VibrationClip> VibrationClips;

    private void Awake()
    {
        VibrationClips = clips;
    }
}
