// Stand-in for the iOS Haptic Feedback asset: a singleton that records the last feedback it was asked to play.
public class iOSHapticFeedback
{
    public enum iOSFeedbackType { SelectionChange, ImpactLight, ImpactMedium, ImpactHeavy, Success, Warning, Failure, None }
    public static iOSHapticFeedback Instance { get; } = new();
    /// <summary>The feedback last triggered (host readback; None until one is).</summary>
    public iOSFeedbackType LastFeedback { get; internal set; } = iOSFeedbackType.None;
    public void Trigger(iOSFeedbackType feedbackType) => LastFeedback = feedbackType;
}
