/*
 * Holds the text, sprite and loot type that a drop-area visual shows.
 */
using TMPro;
using UnityEngine;

[ExecuteInEditMode]
public class DropAreaLootVisual : MonoBehaviour
{
	public TextMeshPro amountText;

	public SpriteRenderer lootSpriteRenderer;

	public LootData.LootType lootType;
}
