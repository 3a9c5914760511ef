using UnityEngine;

public class ReqLootVisual : MonoBehaviour
{
	[Space(15f)]
	[Header("Data")]
	public DropAreaLootVisual[] dropAreaLootVisuals;

	public void SetData(LootDropArea.ReqLootData[] reqLootDatas)
	{
	}

	public void UpdateReqLootVisual(LootDropArea.ReqLootData reqLootData)
	{
	}
}
