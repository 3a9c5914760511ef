/*
 * Routes loot spawning and despawning through LootDropController and adds a loot's amount to the
 * player's container. Spawn asks the controller for an object, places it and resets its scale to
 * the registered prefab's scale; Despawn requeues only loot whose object is still active, so a
 * second Despawn of the same loot does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public static class LootPoolManager
{
    public class Pool
    {
        public Loot Spawn(LootData.LootType lootType, Vector3 position, Quaternion rotation)
        {
            var loot = LootDropController.instance.SpawnLoot(lootType);
            loot.transform.position = position;
            loot.transform.rotation = rotation;
            loot.transform.localScale = LootController.instance.GetLootData(lootType).loot.transform.localScale;
            loot.SetActive(true);
            return loot;
        }

        public void Despawn(Loot loot)
        {
            if (!loot.gameObject.activeSelf) return;
            loot.SetActive(false);
            LootDropController.instance.EnqueueLoot(loot);
        }
    }

    public static readonly Pool LootPool = new Pool();

    public static readonly List<Loot> LootLoaders = new List<Loot>();

    public static void AddLootToInventory(Loot loot)
    {
        PlayerLootCollector.instance.lootContainer.AddLoot(loot.lootType, (ulong)loot.amount);
    }
}
