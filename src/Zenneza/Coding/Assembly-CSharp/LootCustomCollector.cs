using UnityEngine;
using UnityEngine.Events;

public class LootCustomCollector : MonoBehaviour
{
	[UnityEngine.Header("CollectSettings")]
	public BezierCurve bezierCurve;

	public float time;

	public bool disableOnComplete;

	public bool randomRot;

	public UnityEvent onCollect;

	private bool collected;
}
