/*
 * Holds inspector settings for dropping loot along a curve and for player collection timing, along
 * with a static instance slot.
 */
using UnityEngine;

public class GeneralLootDropController : MonoBehaviour
{
	[UnityEngine.Header("DropSettings")]
	public DropLootSettings dropLootSettings;

	public BezierCurve dropBazierCurve;

	public float plusY;

	[UnityEngine.Header("PlayerCollectSettings")]
	[UnityEngine.Space(15f)]
	public MinMaxSlider playerCollectTimeRange;

	public BezierCurve collectBazierCurve;

	[UnityEngine.Header("Debug")]
	[UnityEngine.Space(15f)]
	public int dropedLootCount;

	public static GeneralLootDropController instance;
}
