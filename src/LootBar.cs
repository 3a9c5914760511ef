/*
 * One UI bar showing a loot type's image and amount, with an active flag.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LootBar : MonoBehaviour
{
	[UnityEngine.Header("UI")]
	public Image lootImage;

	public TextMeshProUGUI amountText;

	[UnityEngine.Space(15f)]
	[UnityEngine.Header("Debug")]
	public LootData.LootType lootType;

	public ulong amount;

	public bool isActive;
}
