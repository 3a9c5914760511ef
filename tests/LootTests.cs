/*
 * Builds small Unity scenes in code and advances them with the Host clock to check loot behaviour.
 * It covers pickup by radius and layer, saving a loot to PlayerPrefs, curve-driven drops, drop
 * areas that fill up and open a room, and hand-off to a custom collector. The static Mk helpers
 * create one GameObject per component and put a Loot together with its rotators and collider
 * child. The test class adds factories for a drop area and a dropper, and the dropper registers
 * fresh controllers. Each test calls Host.Reset first and asserts that Host.Errors is empty, so
 * any logged error fails it.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using Xunit;
using static Mk;

static class Mk
{
    /// <summary>
    /// Shorthands that every helper and test uses through `using static Mk`.
    /// </summary>
    public const LootData.LootType Coin = LootData.LootType.Coin_1, Brick = LootData.LootType.Brick_1;

    /// <summary>
    /// Sets the position after parenting, so pos is always a world position; a null parent leaves
    /// the object at the scene root.
    /// </summary>
    public static T Make<T>(Transform parent = null, string name = "obj", Vector3 pos = default) where T : Component
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.position = pos;
        return go.AddComponent<T>();
    }

    /// <summary>
    /// The default layer 8 matches the collector mask 1 &lt;&lt; 8 in Pickups, and passing 9 puts a
    /// loot outside that mask. Both rotators and the collider object are children of the loot.
    /// </summary>
    public static Loot MakeLoot(LootData.LootType type = Coin, int amount = 1, int layer = 8)
    {
        var loot = Make<Loot>();
        (loot.lootType, loot.amount) = (type, amount);
        loot.rotatorDropArea = Make<Rotator>(loot.transform);
        loot.rotatorEnemyDrop = Make<Rotator>(loot.transform);
        (loot.colliderObj = Make<SphereCollider>(loot.transform).gameObject).layer = layer;
        return loot;
    }

    /// <summary>
    /// A two-point curve whose p1 control offsets are +up and -up on the y axis. It drives the
    /// arcing moves in Pickups (height 4) and CustomCollector (height 3).
    /// </summary>
    public static BezierCurve Curve(float up) => new BezierCurve { bezierPoints = new[] {
        new BezierCurve.BezierPoint { p1 = Vector3.up * up }, new BezierCurve.BezierPoint { p1 = Vector3.down * up } } };
}

public class LootTests
{
    static LootDropArea MakeArea(string key, params LootData.LootType[] types)
    {
        // The area sits at x = 10 with a trigger BoxCollider, well away from the dropper, which
        // starts at the origin.
        var go = Make<Animator>(pos: new Vector3(10, 0, 0)).gameObject;
        go.AddComponent<BoxCollider>().isTrigger = true;
        var visual = Make<ReqLootVisual>(go.transform);
        visual.dropAreaLootVisuals = new DropAreaLootVisual[types.Length];
        var area = go.AddComponent<LootDropArea>();
        area.reqLootDatas = new LootDropArea.ReqLootData[types.Length];
        for (int i = 0; i < types.Length; i++)
        {
            (visual.dropAreaLootVisuals[i] = Make<DropAreaLootVisual>(visual.transform)).amountText = visual.dropAreaLootVisuals[i].gameObject.AddComponent<TextMeshPro>();
            // reqAmount = 6 - 5 * i needs 6 of the first type and 1 of the second. So ("area2",
            // Coin, Brick) needs 6 Coin and 1 Brick, each entry prefers batches of 2, and each key
            // is the type's name.
            area.reqLootDatas[i] = new LootDropArea.ReqLootData { lootType = types[i], reqAmount = 6 - 5 * i, preferDropAmount = 2, key = types[i].ToString() };
        }
        (area.key, area.dropEndTransform) = (key, area.transform);
        return area;
    }

    /// <summary>
    /// Registers a LootController that maps Coin to a prefab loot, and a LootDropController with a
    /// 0.2 s travel time and the given delay between drops. The dropper holds 10 coins at the
    /// origin, so nothing drops until a test moves it into an area.
    /// </summary>
    static PlayerLootDropperToDropArea MakeDropper(float delay)
    {
        Make<LootController>().lootDatas = new[] { new LootData { lootType = Coin, loot = MakeLoot() } };
        var drops = Make<LootDropController>();
        (drops.dropToAreaTime, drops.dropToAreaDelay) = (0.2f, delay);
        var dropper = Make<PlayerLootDropperToDropArea>();
        dropper.gameObject.AddComponent<BoxCollider>();
        (dropper.lootContainer = dropper.gameObject.AddComponent<LootContainer>()).AddLoot(Coin, 10);
        dropper.dropStartTransform = dropper.transform;
        return dropper;
    }

    [Fact]
    public void Pickups()
    {
        Host.Reset();
        var collector = Make<PlayerLootCollector>();
        var container = collector.lootContainer = collector.gameObject.AddComponent<LootContainer>();
        (collector.collectRadius, collector.lootLayerMask, collector.collectTransform) = (3f, 1 << 8, collector.transform);
        var changes = new List<ulong>();
        container.onLootChanged += (data, saved) => changes.Add(data.amount);
        Loot near = MakeLoot(Coin, 5), far = MakeLoot(Coin, 7), otherLayer = MakeLoot(Coin, 9, 9);
        near.SingleSpawn(new Vector3(2, 0, 0), new UnityEvent());
        far.SingleSpawn(new Vector3(5, 0, 0), new UnityEvent());
        otherLayer.SingleSpawn(new Vector3(1, 0, 0), new UnityEvent());
        // This 3-coin drop ends 2 units from the collector. The expected change list {5, 8} is the
        // running total: 5 from the near coin, then 5 + 3 once the dropped coin is collected.
        MakeLoot(Coin, 3).DropFromPosition(new Vector3(20, 0, 0), new Vector3(0, 0, 2), new MinMaxSlider(), new UnityEvent());
        Host.RunSeconds(2f);
        Assert.Equal(new ulong[] { 5, 8 }, changes);
        Assert.True(!near.gameObject.activeSelf && far.gameObject.activeSelf && otherLayer.gameObject.activeSelf);

        // The save is read back under key "01": the type as an int, the x position (5 for far) and
        // the y rotation.
        far.Save(far.transform.position);
        Assert.Equal(((int)Coin, 5f, far.transform.eulerAngles.y), (PlayerPrefs.GetInt("01"), PlayerPrefs.GetFloat("01PosX"), PlayerPrefs.GetFloat("01RotY")));

        Make<UpgradesController>();
        var got = 0;
        // The drop lasts 0.5 s and is checked after 0.6 s. The callback should receive far's
        // amount of 7, and the loot should end at the origin, where the collector sits.
        far.DropWithCustomCurve(Curve(4), 0.5f, true, true, true, false, (type, amount) => got = amount);
        Host.RunSeconds(0.6f);
        Assert.Equal((7, Vector3.zero), (got, far.transform.position));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void DropAreaOpensRoom()
    {
        Host.Reset();
        Save.Load();
        var dropper = MakeDropper(0.1f);
        var area = MakeArea("area1", Coin);
        area.hideOnComplete = true;
        var completed = 0;
        area.onComplete.AddListener(() => completed++);
        // The room's static objects hold a SinScaler with one child. The inactive opener is linked
        // to the area through OpenerData, so completing the area should open Room1.
        Make<RoomDropController>().dropTime = 0.2f;
        var rooms = Make<RoomsController>().rooms = Make<Rooms>();
        var room = (rooms.roomsArray = new[] { Make<Room>(rooms.transform, "Room1") })[0];
        (room.staticObjects, room.borderColliders) = (new GameObject("Static"), new GameObject());
        new GameObject().transform.SetParent(Make<SinScaler>(room.staticObjects.transform).transform);
        var opener = new GameObject("Opener1");
        opener.SetActive(false);
        room.openerDatas = new[] { new Room.OpenerData { openerObject = opener, lootDropArea = area } };
        // One frame lets every component start before the dropper is moved into the area's
        // trigger.
        Host.RunFrames(1);

        dropper.transform.position = area.transform.position;
        Host.RunSeconds(2f);
        Assert.Empty(Host.Errors);
        // The area needs 6 coins, so 10 - 6 = 4 stay with the dropper. The progress is stored
        // under the area key plus the type name, here "area1Coin".
        Assert.Equal((4ul, 6), (dropper.lootContainer.GetLootAmount(Coin), PlayerPrefs.GetInt("area1" + Coin)));
        Assert.True(completed == 1 && !area.gameObject.activeSelf);
        // Opening the room is expected to activate the opener and disable the room's border
        // colliders.
        Assert.True(room.isOpen && opener.activeSelf && !room.borderColliders.activeSelf);
    }

    [Fact]
    public void DropAreaRules()
    {
        Host.Reset();
        var dropper = MakeDropper(0.5f);
        var area = MakeArea("area2", Coin, Brick);
        Host.RunFrames(1);
        dropper.transform.position = area.transform.position;
        // With a 0.5 s delay, 0.3 s inside the area is expected to take one preferred batch of 2
        // coins before the dropper leaves, leaving 8.
        Host.RunSeconds(0.3f);
        dropper.transform.position = Vector3.zero;
        Host.RunSeconds(2f);
        Assert.Equal((8ul, 2), (dropper.lootContainer.GetLootAmount(Coin), area.reqLootDatas[0].currAmount));

        // A second area with the same key "area2" restores the stored count of 2 and shows it as
        // "2/6".
        var again = MakeArea("area2", Coin, Brick);
        Host.RunFrames(1);
        Assert.Equal((2, "2/6"), (again.reqLootDatas[0].currAmount, again.GetComponentInChildren<TextMeshPro>().text));
        // Adding 4 Coin makes 6 of 6 and completes that entry, but the area still waits for its 1
        // Brick; adding that completes the area.
        again.AddLoot(Coin, 4);
        Assert.True(again.reqLootDatas[0].complete && !again.isComplete);
        again.AddLoot(Brick, 1);
        Assert.True(again.isComplete);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void CustomCollector()
    {
        Host.Reset();
        var agent = Make<CustomLootCollectAgent>(pos: new Vector3(10, 0, 0));
        // A size-4 box gives the agent half-extents of 2. At x = 6 it spans 4 to 8 and so overlaps
        // the stash trigger at x = 4.
        agent.gameObject.AddComponent<BoxCollider>().size = Vector3.one * 4;
        (agent.targetTag, agent.collectTransform) = ("Stash", agent.transform);
        var stash = Make<LootCustomCollector>(pos: new Vector3(4, 0, 0));
        stash.tag = "Stash";
        var trigger = stash.gameObject.AddComponent<BoxCollider>();
        trigger.isTrigger = true;
        (stash.bezierCurve, stash.time, stash.disableOnComplete) = (Curve(3), 1f, true);
        var collected = 0;
        stash.onCollect.AddListener(() => collected++);
        var loot = MakeLoot();
        stash.loots.AddRange(new[] { loot, MakeLoot() });

        agent.transform.position = new Vector3(6, 0, 0);
        Host.RunSeconds(0.5f);
        Assert.True(stash.isCollecting && loot.transform.position.y > 1f);
        // The trigger is off for one frame and then on again. The assertions expect collection to
        // carry on, not restart.
        trigger.enabled = false;
        Host.RunFrames(1);
        trigger.enabled = true;
        // By 1.1 s in total the 1 s collection has finished. onCollect fired once for both loots,
        // the stash is empty and disabled, and the first loot ends at the agent.
        Host.RunSeconds(0.6f);
        Assert.Empty(Host.Errors);
        Assert.True(collected == 1 && stash.lootCount == 0 && !stash.isCollecting && !loot.gameObject.activeSelf);
        Assert.Equal(agent.transform.position, loot.transform.position);
    }
}
