/*
 * Shows requirement progress as "current/required" text, one visual slot per requirement.
 */
using System;
using UnityEngine;

public class ReqLootVisual : MonoBehaviour
{
	[Space(15f)]
	[Header("Data")]
	public DropAreaLootVisual[] dropAreaLootVisuals;

	public void SetData(LootDropArea.ReqLootData[] reqLootDatas)
	{
		for (int i = 0; i < this.dropAreaLootVisuals.Length; i++)
		{
			// Slots are matched by index, and slots beyond the number of requirements are hidden.
			this.dropAreaLootVisuals[i].gameObject.SetActive(i < reqLootDatas.Length);
			if (i < reqLootDatas.Length)
			{
				this.dropAreaLootVisuals[i].lootType = reqLootDatas[i].lootType;
				this.UpdateReqLootVisual(reqLootDatas[i]);
			}
		}
	}

	public void UpdateReqLootVisual(LootDropArea.ReqLootData reqLootData)
	{
		// Finds the slot by loot type, so requirements sharing a type all write to the first
		// matching slot. Example: 7 of 10 shows "7/10".
		DropAreaLootVisual dropAreaLootVisual = Array.Find(this.dropAreaLootVisuals, (DropAreaLootVisual visual) => visual.lootType == reqLootData.lootType);
		dropAreaLootVisual.amountText.text = reqLootData.currAmount + "/" + reqLootData.reqAmount;
	}
}
