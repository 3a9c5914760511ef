using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

public class LootTests
{
    static T Make<T>(string name, Vector3 pos, Transform parent = null) where T : Component
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.position = pos;
        return go.AddComponent<T>();
    }

    static Loot MakeLoot(Vector3 pos, LootData.LootType type = LootData.LootType.Coin_1, int amount = 1)
    {
        var loot = Make<Loot>("Loot", pos);
        loot.lootType = type;
        loot.amount = amount;
        loot.rotatorDropArea = Make<Rotator>("RotA", pos, loot.transform);
        loot.rotatorEnemyDrop = Make<Rotator>("RotE", pos, loot.transform);
        loot.colliderObj = Make<SphereCollider>("Col", pos, loot.transform).gameObject;
        loot.colliderObj.layer = 8;
        return loot;
    }

    static PlayerLootCollector MakeCollector(float radius, int mask)
    {
        var container = Make<LootContainer>("Container", Vector3.zero);
        container.key = "player";
        var collector = Make<PlayerLootCollector>("Player", Vector3.zero);
        collector.collectRadius = radius;
        collector.lootLayerMask = mask;
        collector.collectTransform = collector.transform;
        collector.lootContainer = container;
        return collector;
    }

    [Fact]
    public void Pickups()
    {
        Host.Reset();
        var collector = MakeCollector(3f, 1 << 8);
        var near = MakeLoot(new Vector3(2, 0, 0), amount: 5);
        near.SingleSpawn(near.transform.position, new UnityEvent());
        Host.RunSeconds(1f);
        Assert.Empty(Host.Errors);
        Assert.Equal(5ul, collector.lootContainer.GetLootAmount(LootData.LootType.Coin_1));
        Assert.False(near.gameObject.activeSelf);
    }
}
