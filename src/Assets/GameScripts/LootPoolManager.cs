using System.Collections.Generic;
using UnityEngine;

public static class LootPoolManager
{
    public class Pool
    {
        private readonly List<Loot> despawned = new List<Loot>();

        public Loot Spawn(LootData.LootType lootType, Vector3 position, Quaternion rotation)
        {
            var prefab = LootController.instance.GetLootData(lootType).loot;
            var loot = despawned.Find(x => x && x.lootType == lootType) ?? Object.Instantiate(prefab);
            despawned.Remove(loot);
            loot.transform.position = position;
            loot.transform.rotation = rotation;
            loot.transform.localScale = prefab.transform.localScale;
            loot.gameObject.SetActive(true);
            return loot;
        }

        public void Despawn(Loot loot)
        {
            loot.gameObject.SetActive(false);
            if (!despawned.Contains(loot)) despawned.Add(loot);
        }
    }

    public static readonly Pool LootPool = new Pool();

    public static readonly List<Loot> LootLoaders = new List<Loot>();

    public static void AddLootToInventory(Loot loot)
    {
        PlayerLootCollector.instance.lootContainer.AddLoot(loot.lootType, (ulong)loot.amount);
    }
}
