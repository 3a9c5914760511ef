/*
 * Links a loot drop area to a line point and an end event, forwarding setup and activation calls
 * to the area.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public struct LineExchangeStedData
{
    public LootDropArea lootDropArea;
    [Space(5)]
    public Transform linePointTransform;
    [Space(5)]
    public UnityEvent onEndLine;

    /// <summary>
    /// Both properties use only the first required loot entry, so an empty list throws.
    /// </summary>
    public int dropAmount => lootDropArea.reqLootDatas[0].reqAmount;
    public int dropCurrent { set => lootDropArea.reqLootDatas[0].currAmount = value; }

    public void Init() => lootDropArea.CustomInit();

    public void EnableBonusHolder() => lootDropArea.SetActive(true);

    public void DisableBonusHolder() => lootDropArea.SetActive(false);
}
