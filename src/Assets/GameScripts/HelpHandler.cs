/*
 * Shortcuts to the player's transform via PlayerManager.instance and to a haptic trigger with a
 * clip's feedback type.
 */
using UnityEngine;

public static class HelpHandler
{
    public static Transform PlayerTransform => PlayerManager.instance.transform;

    public static void VibrationPlayer(VibrationsEditorController.VibrationClip clip)
    {
        iOSHapticFeedback.Instance.Trigger(clip.type);
    }
}
