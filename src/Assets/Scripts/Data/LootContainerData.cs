/*
 * Pairs a loot type with an unsigned 64-bit amount that cannot be negative.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class LootContainerData
{
    public LootData.LootType lootType;
    public ulong amount;
}
