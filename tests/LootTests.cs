using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

public class LootTests
{
    const LootData.LootType Coin = LootData.LootType.Coin_1, Brick = LootData.LootType.Brick_1;

    static T Make<T>(string name, Vector3 pos, Transform parent = null) where T : Component
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.position = pos;
        return go.AddComponent<T>();
    }

    static Loot MakeLoot(Vector3 pos, int amount = 1, int layer = 8)
    {
        var loot = Make<Loot>("Loot", pos);
        loot.lootType = Coin;
        loot.amount = amount;
        loot.rotatorDropArea = Make<Rotator>("RotA", pos, loot.transform);
        loot.rotatorEnemyDrop = Make<Rotator>("RotE", pos, loot.transform);
        loot.colliderObj = Make<SphereCollider>("Col", pos, loot.transform).gameObject;
        loot.colliderObj.layer = layer;
        return loot;
    }

    static LootContainer MakeContainer(string name, Vector3 pos)
    {
        var container = Make<LootContainer>(name, pos);
        container.key = name;
        return container;
    }

    static BezierCurve Curve(Vector3 handle) => new BezierCurve { bezierPoints = new[] {
        new BezierCurve.BezierPoint { p1 = handle }, new BezierCurve.BezierPoint { p1 = -handle } } };

    static LootDropArea MakeArea(string key, Vector3 pos, params LootDropArea.ReqLootData[] reqs)
    {
        var go = new GameObject("Area");
        go.SetActive(false);
        go.transform.position = pos;
        go.AddComponent<BoxCollider>().isTrigger = true;
        go.AddComponent<Animator>();
        var visual = Make<ReqLootVisual>("Visual", pos, go.transform);
        visual.dropAreaLootVisuals = new DropAreaLootVisual[reqs.Length];
        for (int i = 0; i < reqs.Length; i++)
        {
            visual.dropAreaLootVisuals[i] = Make<DropAreaLootVisual>("Req", pos, visual.transform);
            visual.dropAreaLootVisuals[i].amountText = visual.dropAreaLootVisuals[i].gameObject.AddComponent<TextMeshPro>();
        }
        var area = go.AddComponent<LootDropArea>();
        area.key = key;
        area.reqLootDatas = reqs;
        area.dropEndTransform = go.transform;
        area.onComplete = new UnityEvent();
        go.SetActive(true);
        return area;
    }

    static LootDropArea.ReqLootData Req(LootData.LootType type, int amount) =>
        new LootDropArea.ReqLootData { lootType = type, reqAmount = amount, preferDropAmount = 2, key = type.ToString() };

    static PlayerLootDropperToDropArea MakeDropper(int coins, float delay)
    {
        Make<LootController>("Loots", Vector3.zero).lootDatas = new[] { new LootData { lootType = Coin, loot = MakeLoot(Vector3.zero) } };
        var drops = Make<LootDropController>("Drops", Vector3.zero);
        drops.dropToAreaTime = 0.2f;
        drops.dropToAreaDelay = delay;
        var container = MakeContainer("Player", Vector3.zero);
        container.AddLoot(Coin, (ulong)coins);
        container.gameObject.AddComponent<BoxCollider>();
        var dropper = container.gameObject.AddComponent<PlayerLootDropperToDropArea>();
        dropper.lootContainer = container;
        dropper.dropStartTransform = container.transform;
        return dropper;
    }

    [Fact]
    public void Pickups()
    {
        Host.Reset();
        var container = MakeContainer("Player", Vector3.zero);
        var collector = container.gameObject.AddComponent<PlayerLootCollector>();
        collector.collectRadius = 3f;
        collector.lootLayerMask = 1 << 8;
        collector.collectTransform = collector.transform;
        collector.lootContainer = container;
        var changes = new List<ulong>();
        container.onLootChanged += (data, saved) => changes.Add(data.amount);

        var near = MakeLoot(Vector3.zero, 5);
        near.SingleSpawn(new Vector3(2, 0, 0), new UnityEvent());
        var far = MakeLoot(Vector3.zero, 7);
        far.SingleSpawn(new Vector3(5, 0, 0), new UnityEvent());
        var otherLayer = MakeLoot(Vector3.zero, 9, 9);
        otherLayer.SingleSpawn(new Vector3(1, 0, 0), new UnityEvent());
        var dropped = MakeLoot(Vector3.zero, 3);
        dropped.DropFromPosition(new Vector3(20, 0, 0), new Vector3(0, 0, 2), new MinMaxSlider(), new UnityEvent());
        Host.RunSeconds(2f);

        Assert.Empty(Host.Errors);
        Assert.Equal(new ulong[] { 5, 8 }, changes);
        Assert.False(near.gameObject.activeSelf);
        Assert.True(far.gameObject.activeSelf && otherLayer.gameObject.activeSelf);
        Assert.Equal("8", PlayerPrefs.GetString("Player" + Coin));

        far.Save(far.transform.position);
        Assert.Equal((int)Coin, PlayerPrefs.GetInt("01"));
        Assert.Equal(5f, PlayerPrefs.GetFloat("01PosX"));
        Assert.Equal(far.transform.rotation.eulerAngles.y, PlayerPrefs.GetFloat("01RotY"));

        Make<UpgradesController>("Upgrades", Vector3.zero);
        var got = 0;
        far.DropWithCustomCurve(Curve(new Vector3(0, 4, 0)), 0.5f, true, true, true, false, (type, amount) => got = amount);
        Host.RunSeconds(0.26f);
        Assert.True(far.transform.position.y > 1f);
        Host.RunSeconds(0.3f);
        Assert.Equal(7, got);
        Assert.Equal(Vector3.zero, far.transform.position);
    }

    [Fact]
    public void DropAreaOpensRoom()
    {
        Host.Reset();
        Save.Load();
        var dropper = MakeDropper(10, 0.1f);
        var area = MakeArea("area1", new Vector3(10, 0, 0), Req(Coin, 6));
        area.hideOnComplete = true;
        var completed = 0;
        area.onComplete.AddListener(() => completed++);

        Make<RoomDropController>("RoomDrop", Vector3.zero).dropTime = 0.2f;
        var rooms = Make<Rooms>("Rooms", Vector3.zero);
        var room = Make<Room>("Room1", Vector3.zero, rooms.transform);
        room.staticObjects = new GameObject("Static");
        var body = new GameObject("Body").transform;
        body.SetParent(Make<SinScaler>("Item", Vector3.zero, room.staticObjects.transform).transform);
        room.borderColliders = new GameObject("Border");
        var opener = new GameObject("Opener1");
        opener.SetActive(false);
        room.openerDatas = new[] { new Room.OpenerData { openerObject = opener, lootDropArea = area } };
        rooms.roomsArray = new[] { room };
        Make<RoomsController>("RoomsController", Vector3.zero).rooms = rooms;
        Host.RunFrames(1);

        dropper.transform.position = area.transform.position;
        Host.RunSeconds(2f);

        Assert.Empty(Host.Errors);
        Assert.Equal(4ul, dropper.lootContainer.GetLootAmount(Coin));
        Assert.Equal(6, PlayerPrefs.GetInt("area1" + Coin));
        Assert.Equal("6/6", area.GetComponentInChildren<TextMeshPro>(true).text);
        Assert.Equal(1, completed);
        Assert.False(area.gameObject.activeSelf);
        Assert.True(room.isOpen && opener.activeSelf && !room.borderColliders.activeSelf);
        Assert.Equal(0f, body.localPosition.y);
    }

    [Fact]
    public void DropAreaRules()
    {
        Host.Reset();
        var dropper = MakeDropper(10, 0.5f);
        var area = MakeArea("area2", new Vector3(10, 0, 0), Req(Coin, 6), Req(Brick, 1));
        Host.RunFrames(1);
        dropper.transform.position = area.transform.position;
        Host.RunSeconds(0.3f);
        dropper.transform.position = Vector3.zero;
        Host.RunSeconds(2f);
        Assert.Equal(8ul, dropper.lootContainer.GetLootAmount(Coin));
        Assert.Equal(2, area.reqLootDatas[0].currAmount);

        var again = MakeArea("area2", new Vector3(-10, 0, 0), Req(Coin, 6), Req(Brick, 1));
        Host.RunFrames(1);
        Assert.Equal(2, again.reqLootDatas[0].currAmount);
        Assert.Equal("2/6", again.GetComponentInChildren<TextMeshPro>().text);
        again.AddLoot(Coin, 4);
        Assert.True(again.reqLootDatas[0].complete);
        Assert.False(again.isComplete);
        again.AddLoot(Brick, 1);
        Assert.True(again.isComplete);
        Assert.Empty(Host.Errors);
    }
}
