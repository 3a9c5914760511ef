// Stand-in for UltEvents: an UltEvent whose Invoke calls its DynamicCalls.
using System;
namespace UltEvents;

[Serializable]
public class UltEvent
{
    public event Action DynamicCalls;
    /// <summary>
    /// Only DynamicCalls run; the real UltEvent also invokes its persistent calls.
    /// </summary>
    public virtual void Invoke() => DynamicCalls?.Invoke();
}
