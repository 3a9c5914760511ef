/*
 * Moves loot from the player's container into a drop area while the player stands inside its
 * trigger. On entry, each requirement that is still short and backed by nonzero stock becomes a
 * DropData registered with LootDropController under a composite key. One callback advances the
 * drop and the requirement's check counter, and another adds the amount to the area. On exit,
 * every registered drop is deleted by key and the list is emptied.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerLootDropperToDropArea : MonoBehaviour
{
    public string droperKey;

    public LootContainer lootContainer;

    [Header("DropSettings")]
    [Space(15)]
    public Transform dropStartTransform;

    [Header("Debug")]
    [Space(15)]
    public LootDropArea currentLootDropArea;
    public bool isEntered;

    [Space(5)]
    public List<DropData> dropDatas;

    private Room targetRoom;

    private void TestOpenRoom() {
        currentLootDropArea.Complete();
    }

    private void OnZoneEnter(LootDropArea lootDropArea) {
        currentLootDropArea = lootDropArea;
        isEntered = true;
        lootDropArea.OnEnter();
        CheckForRegisterDrop();
    }

    public void OnZoneExit() {
        currentLootDropArea.OnExit();
        isEntered = false;
        UnregisterDrop();
        currentLootDropArea = null;
    }

    private void CheckForRegisterDrop() {
        foreach (LootDropArea.ReqLootData reqLootData in currentLootDropArea.reqLootDatas) {
            LootContainerData containerData = lootContainer.GetLootData(reqLootData.lootType);
            // currAmountForCheck counts amounts already reported; for example, reqAmount 10 with 4
            // counted asks for 6 more, and zero or less skips the type.
            int neededAmount = reqLootData.reqAmount - reqLootData.currAmountForCheck;
            if (neededAmount <= 0 || containerData.amount == 0)
                continue;

            // The key joins the dropper, area and requirement keys, so UnregisterDrop can delete
            // exactly these drops.
            DropData dropData = new DropData {
                key = droperKey + currentLootDropArea.key + reqLootData.key,
                lootType = reqLootData.lootType,
                preferDropAmount = reqLootData.preferDropAmount,
                lootDropArea = currentLootDropArea,
                lootContainer = containerData,
                reqLootData = reqLootData
            };
            dropDatas.Add(dropData);
            LootDropController.instance.RegisterNewDrop(dropData.lootType, lootContainer, containerData, neededAmount, dropData.preferDropAmount,
                dropStartTransform, currentLootDropArea.dropEndTransform, dropData.key,
                amount => { dropData.dropAmount += amount; reqLootData.currAmountForCheck += amount; },
                amount => dropData.lootDropArea.AddLoot(dropData.lootType, amount));
        }
    }

    private void UnregisterDrop() {
        foreach (DropData dropData in dropDatas)
            LootDropController.instance.DeleteByKey(dropData.key);
        dropDatas.Clear();
    }

    private void OnTriggerEnter(Collider other) {
        LootDropArea lootDropArea = other.GetComponent<LootDropArea>();
        if (lootDropArea != null)
            OnZoneEnter(lootDropArea);
    }

    private void OnTriggerExit(Collider other) {
        // Only leaving the area being tracked ends the drop; leaving any other area is ignored.
        if (currentLootDropArea != null && other.GetComponent<LootDropArea>() == currentLootDropArea)
            OnZoneExit();
    }

    [System.Serializable]
    public class DropData
    {
        public string key;
        public LootData.LootType lootType;
        public int dropAmount;
        public int preferDropAmount;
        public LootDropArea lootDropArea;
        public LootContainerData lootContainer;
        public LootDropArea.ReqLootData reqLootData;
    }
}
