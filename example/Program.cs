// The host's part: builds a small level from the game's classes as a scene would hold it, moves the player the way
// input would, runs frames and prints what the game's classes did. No game logic lives here.
using System;
using TMPro;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// The collector and room checker masks below are built from these numbers (1 &lt;&lt; 8 = 256,
    /// 1 &lt;&lt; 9 = 512), so the coin collider objects and the ground are put on these same
    /// layers.
    /// </summary>
    const int LootLayer = 8, FloorLayer = 9;
    const LootData.LootType Coin = LootData.LootType.Coin_1;

    /// <summary>
    /// The position is assigned after SetParent, so x is a world X whatever the parent's place;
    /// every object here sits on the X axis at y = 0, z = 0.
    /// </summary>
    static GameObject Go(string name, Transform parent = null, float x = 0f)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.position = new Vector3(x, 0f, 0f);
        return go;
    }

    static T Make<T>(string name, Transform parent = null, float x = 0f) where T : Component => Go(name, parent, x).AddComponent<T>();

    /// <summary>
    /// Each line is stamped with the game clock, e.g. "[ 1.25s] drop area complete".
    /// </summary>
    static void Say(string text) => Console.WriteLine($"[{Time.time,5:0.00}s] {text}");

    /// <summary>
    /// A room gets three tiles at x - 3, x and x + 3 (17, 20 and 23 for Room2), each with one
    /// Visual child read later as GetChild(0), a 10 by 4 by 10 bounds box and no openers.
    /// </summary>
    static Room MakeRoom(Rooms rooms, string name, float x)
    {
        var room = Make<Room>(name, rooms.transform, x);
        room.staticObjects = Go(name + "Static", room.transform, x);
        for (int i = 0; i < 3; i++) Go("Visual", Go("Tile" + i, room.staticObjects.transform, x + 3f * (i - 1)).transform, x + 3f * (i - 1));
        room.dynamicObjects = Go(name + "Dynamic", room.transform, x);
        room.borderColliders = Go(name + "Border", room.transform, x);
        Make<BoxCollider>("Bounds", room.borderColliders.transform, x).size = new Vector3(10f, 4f, 10f);
        room.floorCollides = Go(name + "Floor", room.transform, x);
        room.openerDatas = new Room.OpenerData[0];
        return room;
    }

    /// <summary>
    /// The prefab stays inactive; the level's coins are clones of it, and its collider object
    /// carries the loot layer the collector's mask selects.
    /// </summary>
    static Loot MakeLootPrefab()
    {
        var loot = Make<Loot>("Coin");
        loot.lootType = Coin;
        loot.amount = 1;
        loot.rotatorDropArea = Make<Rotator>("RotatorDropArea", loot.transform);
        loot.rotatorEnemyDrop = Make<Rotator>("RotatorEnemyDrop", loot.transform);
        loot.colliderObj = Make<SphereCollider>("Collider", loot.transform).gameObject;
        loot.colliderObj.layer = LootLayer;
        loot.gameObject.SetActive(false);
        return loot;
    }

    /// <summary>
    /// The object stays inactive while components are added and their fields filled, and is
    /// activated last, so in Unity terms their Awake and OnEnable run with the fields already set.
    /// </summary>
    static LootDropArea MakeDropArea(float x, int reqAmount)
    {
        var go = Go("DropArea", null, x);
        go.SetActive(false);
        var trigger = go.AddComponent<BoxCollider>();
        trigger.isTrigger = true;
        trigger.size = new Vector3(3f, 2f, 3f);
        go.AddComponent<Animator>();
        var visual = Make<ReqLootVisual>("ReqLootVisual", go.transform, x);
        var coinVisual = Make<DropAreaLootVisual>("CoinVisual", visual.transform, x);
        coinVisual.amountText = coinVisual.gameObject.AddComponent<TextMeshPro>();
        visual.dropAreaLootVisuals = new[] { coinVisual };
        var area = go.AddComponent<LootDropArea>();
        area.key = "startArea";
        area.dropEndTransform = go.transform;
        area.hideOnComplete = true;
        // One requirement: reqAmount coins, preferably dropped 2 at a time, keyed by the enum name
        // Coin_1.
        area.reqLootDatas = new[] { new LootDropArea.ReqLootData { lootType = Coin, reqAmount = reqAmount, preferDropAmount = 2, key = Coin.ToString() } };
        go.SetActive(true);
        return area;
    }

    public static void Main()
    {
        Host.LogToConsole = false;

        // The game's start: GameController loads the saved data, which the rooms wait for.
        var game = Go("GameController");
        // SaveAndLoad and GameController are added while the object is inactive, so both exist and
        // loadingMenu is set before either wakes.
        game.SetActive(false);
        game.AddComponent<SaveAndLoad>();
        game.AddComponent<GameController>().loadingMenu = Go("LoadingMenu");
        game.SetActive(true);
        Make<DevManager>("DevManager").currRoomText = Make<TextMeshProUGUI>("CurrRoomText");

        // Loot: the registry of loot prefabs, the drop to areas, and the room drop.
        Make<LootController>("LootController").lootDatas = new[] { new LootData { lootType = Coin, loot = MakeLootPrefab() } };
        var lootDrop = Make<LootDropController>("LootDropController");
        lootDrop.dropToAreaTime = 0.3f;
        lootDrop.dropToAreaDelay = 0.1f;
        var roomDrop = Make<RoomDropController>("RoomDropController");
        roomDrop.dropStartHeight = 10f;
        roomDrop.dropTime = 0.3f;
        roomDrop.dropItemsAddDelay = 0.05f;
        roomDrop.scalePower = 1f;
        roomDrop.scaleTime = 0.2f;

        // Two rooms: the start room is open, the second one opens when the drop area in the first one is filled.
        var ground = Make<BoxCollider>("Ground", null, 10f);
        ground.size = new Vector3(40f, 0.2f, 10f);
        ground.gameObject.layer = FloorLayer;
        var rooms = Make<Rooms>("Rooms");
        var startRoom = MakeRoom(rooms, "Room1", 0f);
        startRoom.isSafeRoom = true;
        var nextRoom = MakeRoom(rooms, "Room2", 20f);
        // The door sits between the rooms at x = 15 and starts hidden; the frame loop reports
        // whether opening the room shows it.
        var door = Go("Room2Door", nextRoom.transform, 15f);
        door.SetActive(false);
        // The area at x = 8 needs 6 coins while 8 are placed, leaving 2 to spare.
        var area = MakeDropArea(8f, 6);
        nextRoom.openerDatas = new[] { new Room.OpenerData { id = 1, openerObject = door, lootDropArea = area } };
        rooms.roomsArray = new[] { startRoom, nextRoom };
        Make<RoomsController>("RoomsController").rooms = rooms;

        // The player: room checker, loot collector, container and the dropper to drop areas.
        var player = Make<PlayerManager>("Player").gameObject;
        // Configured while inactive, like the other objects, so its components start with their
        // references set.
        player.SetActive(false);
        player.AddComponent<BoxCollider>();
        var container = player.AddComponent<LootContainer>();
        var collector = player.AddComponent<PlayerLootCollector>();
        collector.collectRadius = 1.5f;
        collector.lootLayerMask = 1 << LootLayer;
        collector.collectTransform = player.transform;
        collector.lootContainer = container;
        var dropper = player.AddComponent<PlayerLootDropperToDropArea>();
        dropper.lootContainer = container;
        dropper.dropStartTransform = player.transform;
        var checker = player.AddComponent<RoomChecker>();
        checker.layerMask = 1 << FloorLayer;
        checker.castSphereRadius = 0.3f;
        checker.castHeight = 1f;
        checker.castDist = 3f;
        player.SetActive(true);

        // Coins lying on the way to the drop area.
        for (int i = 0; i < 8; i++)
        {
            Loot coin = UnityEngine.Object.Instantiate(LootController.instance.lootDatas[0].loot);
            coin.SingleSpawn(new Vector3(1f + 0.8f * i, 0f, 0f), new UnityEngine.Events.UnityEvent());
        }

        container.onLootChanged += (data, saved) => Say($"player's {data.lootType}: {data.amount}");
        area.onComplete.AddListener(() => Say("drop area complete"));

        // Previous room and open state, so the loop prints only when one of them changes.
        Room lastRoom = null;
        bool lastOpen = false;
        // Runs single frames until the Time.deltaTime values read after each add up to seconds;
        // with a 0.02 s step, Frames(0.2f) runs about 10 frames.
        void Frames(float seconds)
        {
            for (float t = 0f; t < seconds; t += Time.deltaTime)
            {
                Host.RunFrames(1);
                if (RoomsController.instance.currentRoom != lastRoom)
                {
                    lastRoom = RoomsController.instance.currentRoom;
                    Say("room entered: " + (lastRoom ? lastRoom.name : "none") + " (dev text: " + DevManager.instance.currRoomText.text + ")");
                }
                if (nextRoom.isOpen != lastOpen)
                {
                    lastOpen = nextRoom.isOpen;
                    Say($"room opened: {nextRoom.roomName}, door shown: {door.activeSelf}, border colliders on: {nextRoom.borderColliders.activeSelf}");
                }
            }
        }
        // Moves the player by setting its position each frame, with no physics; t / seconds stays
        // below 1, so walking to 8 over 2 s with a 0.02 s step ends at 7.92.
        void Walk(float toX, float seconds)
        {
            Vector3 from = player.transform.position, to = new Vector3(toX, 0f, 0f);
            for (float t = 0f; t < seconds; t += Time.deltaTime)
            {
                player.transform.position = Vector3.Lerp(from, to, t / seconds);
                Frames(Time.deltaTime);
            }
        }

        // Gives the game start and the save load frames to run before their flags are printed.
        Frames(0.2f);
        Say($"game started: {GameController.instance.started}, save loaded: {Save.isLoaded}, rooms: {startRoom.roomName} #{startRoom.roomNumber}, {nextRoom.roomName} #{nextRoom.roomNumber}");
        Walk(8f, 2f);
        Say($"at the drop area: needs {area.reqLootDatas[0].reqAmount} {Coin}");
        // Standing still at the drop area gives the dropper time to move coins into it.
        Frames(3f);
        Say($"drop area holds {area.reqLootDatas[0].currAmount}, player holds {container.GetLootAmount(Coin)} {Coin}");
        Walk(20f, 2f);
        Frames(1f);
        // Each tile's first child is the Visual object from MakeRoom, so this prints where the
        // room drop left each visual.
        foreach (Transform tile in nextRoom.sortedObjectsToDrop) Say($"room drop: {tile.name} landed at {tile.GetChild(0).position}, scale {tile.GetChild(0).localScale}");
        Say(Host.Errors.Count == 0 ? "no errors" : Host.Errors.Count + " errors, first: " + Host.Errors[0]);
    }
}
