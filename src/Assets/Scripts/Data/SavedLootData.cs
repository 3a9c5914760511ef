/*
 * Records one loot item's id, type and world position as a serializable value.
 */
using UnityEngine;

[System.Serializable]
public struct SavedLootData
{
    public int id;
    public LootData.LootType lootType;
    public Vector3 position;
}
