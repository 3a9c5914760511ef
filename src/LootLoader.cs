/*
 * Holds a static instance slot and a list of saved loot entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class LootLoader : MonoBehaviour
{
	public static LootLoader instance;

	public List<SavedLootData> savedLootDatas;
}
