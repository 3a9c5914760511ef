/*
 * Builds levels of rooms in code. It checks that quests wait for room entry and for required
 * quests, that rooms initialise once the save is loaded, drop-order lists and their saved
 * reordering, room detection by a downward sphere cast, door open counting, and the room-drop
 * animation. The log field records quest start callbacks in order, and each test gets a fresh
 * instance and log. The constructor resets Host, and Dispose fails the test on any logged error.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using Xunit;

public class RoomsTests : System.IDisposable
{
    public RoomsTests() => Host.Reset();
    public void Dispose() => Assert.Empty(Host.Errors);

    static GameObject Go(string name, Transform parent = null, float x = 0)
    {
        var go = new GameObject(name);
        (go.transform.parent, go.transform.position) = (parent, Vector3.right * x);
        return go;
    }

    static T Make<T>(string name, Transform parent = null, float x = 0) where T : Component => Go(name, parent, x).AddComponent<T>();

    /// <summary>
    /// Rooms are named Room1, Room2 and so on. Each gets tiles Tile0 to Tile2 at its x + 0, 1, 2,
    /// each with a "Visual" child, plus a border box of size 10 centred on the room's x and empty
    /// floor and dynamic holders.
    /// </summary>
    static RoomsController MakeLevel(out Room[] rooms, params float[] xs)
    {
        Save.Load();
        var parent = Make<Rooms>("Rooms");
        rooms = parent.roomsArray = new Room[xs.Length];
        for (int i = 0; i < xs.Length; i++)
        {
            var room = rooms[i] = Make<Room>("Room" + (i + 1), parent.transform);
            room.staticObjects = Go(room.name + "Static", room.transform);
            for (int t = 0; t < 3; t++) Go("Visual", Go("Tile" + t, room.staticObjects.transform, xs[i] + t).transform);
            room.borderColliders = Go("Border", room.transform);
            Make<BoxCollider>("Box", room.borderColliders.transform, xs[i]).size = Vector3.one * 10;
            room.floorCollides = Go("Floor", room.transform);
            room.dynamicObjects = Go("Dynamic", room.transform);
        }
        var controller = Make<RoomsController>("RC");
        controller.rooms = parent;
        return controller;
    }

    readonly List<string> log = new();

    Quest MakeQuest(string key, params Quest[] reqQuests)
    {
        var quest = Make<Quest>(key);
        (quest.key, quest.reqQuests) = (key, reqQuests);
        quest.onCompleteOnStart.AddListener(() => log.Add(key + " complete"));
        quest.onNotCompleteOnStart.AddListener(() => log.Add(key + " not complete"));
        return quest;
    }

    [Fact]
    public void QuestsWaitForARoomAndRequiredQuests()
    {
        // "first" is stored as complete before the level exists. Nothing starts until a room is
        // entered, and then the log shows first complete before second reports not complete.
        PlayerPrefs.SetInt("first", 1);
        var controller = MakeLevel(out Room[] rooms, 0);
        var second = MakeQuest("second", new Quest[1]);
        second.reqQuests[0] = MakeQuest("first");
        Host.RunFrames(5);
        Assert.Empty(log);
        controller.OnRoomEnter(rooms[0]);
        Host.RunFrames(5);
        Assert.Equal(new[] { "first complete", "second not complete" }, log);
        Assert.True(second.inited);
        // Completing second persists it, so a new quest with the same key starts complete.
        second.OnComplete();
        var again = MakeQuest("second");
        Host.RunFrames(3);
        Assert.True(again.isComplete && again.inited);
    }

    static List<string> Names(Room room) => room.sortedObjectsToDrop.ConvertAll(t => t.name);

    [Fact]
    public void RoomsInitOnceSaveIsLoaded()
    {
        var controller = MakeLevel(out Room[] rooms, 0, 20);
        // With isLoaded false, rooms stay unnumbered (0). After Save.Load they are numbered from
        // 1.
        Save.isLoaded = false;
        var opener = Go("Opener");
        opener.SetActive(false);
        rooms[1].openerDatas = new[] { new Room.OpenerData { openerObject = opener } };
        Host.RunFrames(2);
        Assert.Equal(0, rooms[1].roomNumber);
        Save.Load();
        Assert.Equal(2, rooms[1].roomNumber);
        // Tiles are listed in reverse: Tile2, Tile1, Tile0. RemoveFromRoomDrop moves the given
        // item, Tile1, to the end.
        Assert.Equal(new[] { "Tile2", "Tile1", "Tile0" }, Names(rooms[0]));
        Assert.Same(controller.rooms.gameObject, controller.roomsParent);
        rooms[0].RemoveFromRoomDrop(rooms[0].sortedObjectsToDrop[1]);
        Assert.Equal(new[] { "Tile2", "Tile0", "Tile1" }, Names(rooms[0]));
        // The opener is activated by a PlayerPrefs key equal to its object's name once
        // UpdateAllOpeners runs.
        PlayerPrefs.SetInt("Opener", 1);
        controller.rooms.UpdateAllOpeners();
        Assert.True(opener.activeSelf);
    }

    [Fact]
    public void OpenRoomAppliesSavedOrderAndIsSaved()
    {
        MakeLevel(out Room[] rooms, 0);
        Host.RunFrames(1);
        var room = rooms[0];
        room.bottomDropsCount = 1;
        PlayerPrefs.SetInt("Room1Static", 1); PlayerPrefs.SetInt("Room1BottomDropsCount", 1);
        PlayerPrefs.SetInt("Room1BottomDrop1To", 0); PlayerPrefs.SetInt("Room1BottomDrop1From", 2);
        room.OpenRoom();
        // Tile2 to index 2: [1,0,2]; start 1: [0,2,1]; the custom list's last stays out
        Assert.Equal(new[] { "Tile0", "Tile2" }, Names(room));
        // Opening turns off the border and floor colliders and saves the open state, so the
        // rebuilt level below starts with Room1 open.
        Assert.True(room.isOpen && !room.borderColliders.activeSelf && !room.floorCollides.activeSelf);
        MakeLevel(out rooms, 0); // restart
        Host.RunFrames(1);
        Assert.True(rooms[0].isOpen);
    }

    [Fact]
    public void RoomUnderThePlayerIsEntered()
    {
        PlayerPrefs.SetInt("Room1", 2); // opened rooms: border colliders off
        var controller = MakeLevel(out Room[] rooms, 0, 20);
        var text = Make<DevManager>("Dev").currRoomText = Make<TextMeshProUGUI>("DevText");
        var floor = Make<BoxCollider>("Ground");
        (floor.size, floor.gameObject.layer) = (new Vector3(200, 1, 200), 9);
        var checker = Make<RoomChecker>("Player");
        (checker.layerMask, checker.castSphereRadius, checker.castHeight, checker.castDist) = (1 << 9, 0.2f, 3, 10);
        Host.RunFrames(2);
        Assert.Equal((rooms[0], "Room1"), (controller.currentRoom, text.text));
        rooms[1].OpenRoom();
        checker.transform.position = new Vector3(21, 0, 0);
        Host.RunFrames(1);
        // Room1 stays open after the player leaves it. Only the current room is marked as holding
        // the camera.
        Assert.True(rooms[0].isOpen && checker.currentRoom == rooms[1] && rooms[1].isCameraInRoom && !rooms[0].isCameraInRoom);
        checker.transform.position = new Vector3(60, 0, 0);
        Host.RunFrames(1);
        Assert.True(checker.currentRoom == null && text.text == "");
    }

    [Fact]
    public void DoorClosesOnlyAfterEveryOpenIsClosed()
    {
        var door = Make<RoomDoor>("Door", Go("Frame").transform);
        door.transform.parent.rotation = Quaternion.Euler(0, 45, 0); // closes to its own local pose
        (door.openRotAngles, door.rotSpeed) = (new Vector3(0, 90, 0), 15f); // per second
        Host.RunFrames(1);
        // Two opens and one close leave the door open, because it closes only once each open has
        // been matched.
        door.OpenDoor(); door.OpenDoor(); door.CloseDoor();
        Host.RunFrames(60);
        Assert.Equal(90f, door.transform.localEulerAngles.y, 1);
        door.CloseDoor();
        Host.RunFrames(60);
        // The door returns to its local identity pose, whatever the parent's 45 degree turn.
        Assert.True(Quaternion.Angle(Quaternion.identity, door.transform.localRotation) < 0.1f);
    }

    [Fact]
    public void RoomDropDropsAndScalesEachItem()
    {
        MakeLevel(out Room[] rooms, 0);
        Host.RunFrames(1);
        var drop = Make<RoomDropController>("Drop");
        (drop.dropStartHeight, drop.dropTime, drop.scaleTime, drop.dropItemsAddDelay, drop.scalePower) = (5, 0.5f, 0.5f, 0.2f, 2);
        var items = rooms[0].sortedObjectsToDrop;
        var scaler = items[0].gameObject.AddComponent<SinScaler>();
        bool finished = false;
        drop.DropRoom(items, rooms[0], () => finished = true);
        // At 0.6 s the first Visual is still above rest. By 2.1 s every Visual sits at height 0
        // with scale 2, the callback has fired and the first item's SinScaler is active.
        Host.RunSeconds(0.6f);
        Assert.True(items[0].GetChild(0).localPosition.y > 0);
        Host.RunSeconds(1.5f);
        Assert.True(finished && scaler.isActive);
        foreach (var item in items) Assert.Equal((0f, 2f), (item.GetChild(0).localPosition.y, item.GetChild(0).localScale.x));
    }
}
