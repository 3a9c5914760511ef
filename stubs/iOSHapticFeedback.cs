// Stand-in for the iOS Haptic Feedback asset: a singleton that records the feedback it was asked to play.
using System.Collections.Generic;

public class iOSHapticFeedback
{
    public enum iOSFeedbackType { SelectionChange, ImpactLight, ImpactMedium, ImpactHeavy, Success, Warning, Failure, None }
    public static iOSHapticFeedback Instance { get; } = new iOSHapticFeedback();
    /// <summary>Every feedback triggered, in order (host readback).</summary>
    public readonly List<iOSFeedbackType> triggered = new List<iOSFeedbackType>();
    public bool enabled = true;
    public iOSFeedbackType LastFeedback => triggered.Count > 0 ? triggered[triggered.Count - 1] : iOSFeedbackType.None;
    public void Trigger(iOSFeedbackType feedbackType) { if (enabled && feedbackType != iOSFeedbackType.None) triggered.Add(feedbackType); }
    public bool IsSupported() => true;
    public void SetUsageEnabled(bool value) => enabled = value;
    internal void Clear() { triggered.Clear(); enabled = true; }
}
