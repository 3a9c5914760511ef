/*
 * Holds the parent of the loot bars, the bar list, the LootContainer they show and a static
 * instance slot.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class LootBarsController : MonoBehaviour
{
	[UnityEngine.Header("Bars")]
	[UnityEngine.Space(15f)]
	public Transform lootBarsTransform;

	public List<LootBar> lootBars;

	[UnityEngine.Space(15f)]
	[UnityEngine.Header("LootContainer")]
	[FormerlySerializedAs("targetLootConjtainer")]
	public LootContainer targetLootContainer;

	[UnityEngine.Space(15f)]
	[UnityEngine.Header("Debug")]
	public static LootBarsController instance;
}
