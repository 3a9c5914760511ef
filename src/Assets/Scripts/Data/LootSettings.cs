/*
 * Holds a minimum collect radius and two flags for a loot item.
 */
using UnityEngine;

[System.Serializable]
public struct LootSettings
{
    public float collectMinRadius;
    public bool randomRotationOnDropToDropArea;
    public bool isQuestLoot;
}
