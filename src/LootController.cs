/*
 * Registers itself as the static instance and looks up LootData by type, returning null when none
 * matches.
 */
using System;
using UnityEngine;

public class LootController : MonoBehaviour
{
	public static LootController instance;

	public LootData[] lootDatas;

	private void Awake()
	{
		LootController.instance = this;
	}

	public LootData GetLootData(LootData.LootType lootType)
	{
		return Array.Find(this.lootDatas, (LootData x) => x.lootType == lootType);
	}
}
