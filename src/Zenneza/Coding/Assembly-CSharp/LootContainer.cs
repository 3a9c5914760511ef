using System;
using System.Collections.Generic;
using UltEvents;
using UnityEngine;

public class LootContainer : MonoBehaviour
{
	public event Action onLootLoaded;

	public event Action<LootContainerData, bool> onLootChanged;

	public string key;

	[UnityEngine.Space(15f)]
	[UnityEngine.Header("EditorTools")]
	public LootData.LootType testLootType;

	public ulong testLootAmount;

	public bool testAddLoot;

	public bool testWithdrawLoot;

	[UnityEngine.Space(5f)]
	public bool debugSavingLoot;

	[UnityEngine.Space(15f)]
	[UnityEngine.Header("Debug")]
	public List<LootContainerData> lootContainerDatas;
}
