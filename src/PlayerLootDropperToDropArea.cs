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
    }

    private void OnZoneEnter(LootDropArea lootDropArea) {

    }

    public void OnZoneExit() {
    }

    private void CheckForRegisterDrop() {
    }

    private void UnregisterDrop() {
    }

    private void OnTriggerEnter(Collider other) {
    }

    private void OnTriggerExit(Collider other) {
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
