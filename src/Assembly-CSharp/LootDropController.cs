using System;
using System.Collections.Generic;
using UnityEngine;

public class LootDropController : MonoBehaviour
{
	[Serializable]
	public class LootAreaRegisterDropData
	{
		public LootData.LootType lootType;

		public LootContainer lootContainer;

		public LootContainerData lootContainerData;

		public int currNeededAmount;

		[Space(5f)]
		public Transform spawnTransform;

		public Transform destTransform;

		[Space(5f)]
		public int preferDropAmount;

		public float dropDelayTimer;

		[Space(5f)]
		public string key;

		public Action<int> onDropStart;

		public Action<int> onDropEnd;
	}

	[Header("DropAreaDropSettings")]
	public float dropToAreaTime;

	public float dropToAreaDelay;

	public float dropToAreaPlusHeight;

	public AnimationCurve dropToAreaHeightCurve;

	[Space(5f)]
	public float dropToAreaScaleMul;

	public AnimationCurve dropToAreaScaleCurve;

	[Header("AreaDropDatas")]
	[Space(15f)]
	public List<LootAreaRegisterDropData> lootAreaDropDatas;

	[Header("Debug")]
	[Space(15f)]
	public List<LootDropObjectsPool> lootDropObjectsPools;

	public LootDropObjectsPool lastLootDropObjectsPool;

	public static LootDropController instance;

	private void Awake()
	{
	}

	private void Update()
	{
	}

	private void UpdateLootAreaDropDatas()
	{
	}

	public Loot SpawnLoot(LootData.LootType lootType)
	{
		return null;
	}

	private Loot SpawnNewLoot(LootData.LootType lootType)
	{
		return null;
	}

	public void EnqueueLoot(Loot loot)
	{
	}

	public void RegisterNewDrop(LootData.LootType lootType, LootContainer lootContainer, LootContainerData lootContainerData, int currNeededAmount, int preferDropAmount, Transform spawnTransform, Transform destTransform, string key, Action<int> onDropStart, Action<int> onDropEnd)
	{
	}

	public void DeleteByKey(string key)
	{
	}
}
