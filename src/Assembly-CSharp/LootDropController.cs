/*
 * Moves loot from containers to drop areas in timed batches and pools the flying loot objects.
 * RegisterNewDrop queues a request. Each Update, every request whose timer has run out withdraws
 * one batch, spawns or reuses a Loot object and sends it from the spawn point to the destination.
 * Callbacks report each batch as it starts and lands. Finished loot returns to a per-type queue
 * that SpawnLoot reuses. A request is dropped once its batch size reaches zero.
 */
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
		LootDropController.instance = this;
	}

	private void Update()
	{
		this.UpdateLootAreaDropDatas();
	}

	private void UpdateLootAreaDropDatas()
	{
		// Walks backwards so RemoveAt does not skip the entry that shifts into index i.
		for (int i = this.lootAreaDropDatas.Count - 1; i >= 0; i--)
		{
			LootAreaRegisterDropData data = this.lootAreaDropDatas[i];
			// A new entry's timer starts at 0, so its first batch leaves on the next Update. Later
			// batches are spaced by dropToAreaDelay.
			data.dropDelayTimer -= Time.deltaTime;
			if (data.dropDelayTimer > 0f)
			{
				continue;
			}
			data.dropDelayTimer = this.dropToAreaDelay;
			// The batch is the smallest of the preferred size, the amount still needed and what
			// the container holds. Example: prefer 5, needed 12, container 30 gives 5, 5, then 2,
			// and then 0, which removes the entry.
			int amount = (int)Math.Min((ulong)Mathf.Min(data.preferDropAmount, data.currNeededAmount), data.lootContainerData.amount);
			if (amount <= 0)
			{
				this.lootAreaDropDatas.RemoveAt(i);
				continue;
			}
			data.lootContainer.WithdrawLoot(data.lootType, (ulong)amount);
			data.currNeededAmount -= amount;
			data.onDropStart?.Invoke(amount);
			Loot loot = this.SpawnLoot(data.lootType);
			loot.SetAmount(amount);
			// Combining with a null onDropEnd leaves only the lambda. Otherwise onDropEnd runs
			// first and the loot is then returned to its pool.
			loot.SetDropToDropAreaData(this.dropToAreaTime, data.spawnTransform.position, data.destTransform.position, data.onDropEnd + delegate(int _)
			{
				this.EnqueueLoot(loot);
			});
			loot.StartDropToDropArea();
		}
	}

	public Loot SpawnLoot(LootData.LootType lootType)
	{
		// Also records the matched pool, or null, in lastLootDropObjectsPool.
		this.lastLootDropObjectsPool = this.lootDropObjectsPools.Find((LootDropObjectsPool pool) => pool.lootType == lootType);
		if (this.lastLootDropObjectsPool != null && this.lastLootDropObjectsPool.lootsQueue.Count > 0)
		{
			return this.lastLootDropObjectsPool.lootsQueue.Dequeue();
		}
		return this.SpawnNewLoot(lootType);
	}

	private Loot SpawnNewLoot(LootData.LootType lootType)
	{
		Loot loot = UnityEngine.Object.Instantiate<Loot>(LootController.instance.GetLootData(lootType).loot);
		// New instances start with their collider object off.
		loot.colliderObj.SetActive(false);
		return loot;
	}

	public void EnqueueLoot(Loot loot)
	{
		// Pools are created on first return, one per loot type.
		LootDropObjectsPool lootDropObjectsPool = this.lootDropObjectsPools.Find((LootDropObjectsPool pool) => pool.lootType == loot.lootType);
		if (lootDropObjectsPool == null)
		{
			lootDropObjectsPool = new LootDropObjectsPool { lootType = loot.lootType, lootsQueue = new Queue<Loot>() };
			this.lootDropObjectsPools.Add(lootDropObjectsPool);
		}
		lootDropObjectsPool.lootsQueue.Enqueue(loot);
	}

	public void RegisterNewDrop(LootData.LootType lootType, LootContainer lootContainer, LootContainerData lootContainerData, int currNeededAmount, int preferDropAmount, Transform spawnTransform, Transform destTransform, string key, Action<int> onDropStart, Action<int> onDropEnd)
	{
		this.lootAreaDropDatas.Add(new LootAreaRegisterDropData
		{
			lootType = lootType,
			lootContainer = lootContainer,
			lootContainerData = lootContainerData,
			currNeededAmount = currNeededAmount,
			spawnTransform = spawnTransform,
			destTransform = destTransform,
			preferDropAmount = preferDropAmount,
			key = key,
			onDropStart = onDropStart,
			onDropEnd = onDropEnd
		});
	}

	/// <summary>
	/// Removes only pending requests with this key. Loot already in flight still lands and calls
	/// its callbacks.
	/// </summary>
	public void DeleteByKey(string key)
	{
		this.lootAreaDropDatas.RemoveAll((LootAreaRegisterDropData data) => data.key == key);
	}
}
