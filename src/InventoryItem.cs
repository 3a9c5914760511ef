/*
 * Component that stores the DropLootData passed to Init.
 */
using UnityEngine;

public class InventoryItem : MonoBehaviour
{
    public DropLootData dropLootData;

    public void Init(DropLootData dropLootData)
    {
        this.dropLootData = dropLootData;
    }
}
