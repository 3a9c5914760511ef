/*
 * Describes a loot kind by its type, amount, scene object and sprite. LootDropObjectsPool pairs a
 * type with a queue of Loot objects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class LootData
{
    public LootType lootType;

    [Header("Data")]
    [Space(5)]
    public int amount;

    [Header("Object")]
    [Space(5)]
    public Loot loot;

    [Header("Visual")]
    [Space(5)]
    public Sprite lootSprite;

    /// <summary>
    /// These members are stored as integers in order, so reordering them changes saved assets.
    /// </summary>
    public enum LootType
    {
        Brick_1,
        Tube_1,
        Coin_1,
        Key_1,
        Bomb_1,
        Kanistr_1,
        Brick_2,
        Saw_1,
        Wrench_1,
        Battery_1,
        Izo_1,
        Tube_2,
        Screw_1,
        Brain_1,
        Brick_3,
        Tube_3,
        Izo_2,
        TubeBig_1,
        Crowbar_1,
    }
}

[Serializable]
public class LootDropObjectsPool
{
    public LootData.LootType lootType;
    /// <summary>
    /// This field has no initializer, so it stays null until code assigns it.
    /// </summary>
    public Queue<Loot> lootsQueue;
}
