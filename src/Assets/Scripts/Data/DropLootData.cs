/*
 * Serializable pair of a loot type and an amount of it.
 */
using System;

[Serializable]
public class DropLootData
{
    public LootData.LootType lootType;
    public int amount;
}
