/*
 * Stores per-type loot amounts in a list and mirrors each one to PlayerPrefs under the key
 * followed by the type's name. Awake restores the saved amounts and then raises onLootLoaded.
 * Later changes go through SetAmount, which saves the amount and raises onLootChanged.
 */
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

	private void Awake()
	{
		foreach (LootData.LootType lootType in Enum.GetValues(typeof(LootData.LootType)))
		{
			if (PlayerPrefs.HasKey(this.key + lootType))
			{
				// Assigning directly skips SetAmount, so loading raises no onLootChanged per type,
				// only onLootLoaded afterward.
				this.GetLootData(lootType).amount = ulong.Parse(PlayerPrefs.GetString(this.key + lootType, "0"));
			}
		}
		this.onLootLoaded?.Invoke();
	}

	public LootContainerData GetLootData(LootData.LootType lootType)
	{
		// A missing entry is created and added, so lookups never return null and each type gets at
		// most one entry.
		LootContainerData lootContainerData = this.lootContainerDatas.Find((LootContainerData data) => data.lootType == lootType);
		if (lootContainerData == null)
		{
			lootContainerData = new LootContainerData { lootType = lootType };
			this.lootContainerDatas.Add(lootContainerData);
		}
		return lootContainerData;
	}

	public ulong GetLootAmount(LootData.LootType lootType)
	{
		return this.GetLootData(lootType).amount;
	}

	public void AddLoot(LootData.LootType lootType, ulong amount)
	{
		LootContainerData lootContainerData = this.GetLootData(lootType);
		// The ulong addition is unchecked, so a sum past ulong.MaxValue wraps around.
		this.SetAmount(lootContainerData, lootContainerData.amount + amount);
	}

	public bool WithdrawLoot(LootData.LootType lootType, ulong amount)
	{
		LootContainerData lootContainerData = this.GetLootData(lootType);
		// An amount that is too large changes nothing; withdrawing the exact balance leaves zero.
		if (lootContainerData.amount < amount)
		{
			return false;
		}
		this.SetAmount(lootContainerData, lootContainerData.amount - amount);
		return true;
	}

	private void SetAmount(LootContainerData lootContainerData, ulong amount)
	{
		lootContainerData.amount = amount;
		PlayerPrefs.SetString(this.key + lootContainerData.lootType, amount.ToString());
		this.onLootChanged?.Invoke(lootContainerData, true);
	}
}
