using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

public class RoomsTests
{
    static GameObject Go(string name, Transform parent = null, float x = 0)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.position = Vector3.right * x;
        return go;
    }

    static T Make<T>(string name, Transform parent = null, float x = 0) where T : Component => Go(name, parent, x).AddComponent<T>();

    // Rooms "Room1".. at xs: three tiles with a visual each, a border box of 10, a floor; Save's data loaded.
    static RoomsController MakeLevel(out Room[] rooms, params float[] xs)
    {
        Save.Load();
        var parent = Make<Rooms>("Rooms");
        rooms = new Room[xs.Length];
        for (int i = 0; i < xs.Length; i++)
        {
            var room = rooms[i] = Make<Room>("Room" + (i + 1), parent.transform);
            room.staticObjects = Go(room.name + "Static", room.transform);
            for (int t = 0; t < 3; t++) Go("Visual", Go("Tile" + t, room.staticObjects.transform, xs[i] + t).transform);
            room.borderColliders = Go("Border", room.transform);
            Make<BoxCollider>("Box", room.borderColliders.transform, xs[i]).size = Vector3.one * 10;
            room.floorCollides = Go("Floor", room.transform);
            room.openerDatas = new Room.OpenerData[0];
        }
        parent.roomsArray = rooms;
        var controller = Make<RoomsController>("RoomsController");
        controller.rooms = parent;
        return controller;
    }

    readonly List<string> log = new List<string>();

    Quest MakeQuest(string key, params Quest[] reqQuests)
    {
        var quest = Make<Quest>(key);
        quest.key = key;
        quest.reqQuests = reqQuests;
        (quest.onCompleteOnStart = new UnityEvent()).AddListener(() => log.Add(key + " complete"));
        (quest.onNotCompleteOnStart = new UnityEvent()).AddListener(() => log.Add(key + " not complete"));
        quest.onComplete = new UnityEvent();
        quest.onCompleteAction = new UnityEvent<System.Action>();
        return quest;
    }

    [Fact]
    public void QuestsLoadOnceARoomIsCurrentAndWaitForRequiredQuests()
    {
        Host.Reset();
        PlayerPrefs.SetInt("first", 1);
        var controller = MakeLevel(out Room[] rooms, 0);
        var second = MakeQuest("second", new Quest[1]);
        second.reqQuests[0] = MakeQuest("first");
        Host.RunFrames(5);
        Assert.Empty(log);
        controller.OnRoomEnter(rooms[0]);
        Host.RunFrames(5);
        Assert.Contains("COROUTINE", Host.Logs);
        Assert.Equal(new[] { "first complete", "second not complete" }, log);
        Assert.True(second.reqQuests[0].isComplete && second.inited && !second.isComplete);
        second.OnComplete();
        var again = MakeQuest("second");
        Host.RunFrames(3);
        Assert.True(again.isComplete && again.inited);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void RoomsInitOnceSaveIsLoaded()
    {
        Host.Reset();
        var controller = MakeLevel(out Room[] rooms, 0, 20);
        Save.isLoaded = false;
        var opener = Go("Opener");
        opener.SetActive(false);
        rooms[1].openerDatas = new[] { new Room.OpenerData { openerObject = opener } };
        Host.RunFrames(2);
        Assert.Equal(0, rooms[1].roomNumber);
        Save.Load();
        Assert.Equal(2, rooms[1].roomNumber);
        Assert.Equal(new[] { "Tile2", "Tile1", "Tile0" }, rooms[0].sortedObjectsToDrop.ConvertAll(t => t.name));
        Assert.Same(controller.rooms.gameObject, controller.roomsParent);
        rooms[0].RemoveFromRoomDrop(rooms[0].sortedObjectsToDrop[1]);
        Assert.Equal(new[] { "Tile2", "Tile0", "Tile1" }, rooms[0].sortedObjectsToDrop.ConvertAll(t => t.name));
        PlayerPrefs.SetInt("Opener", 1);
        controller.rooms.UpdateAllOpeners();
        Assert.True(opener.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void OpenRoomAppliesSavedDropOrderAndStart()
    {
        Host.Reset();
        MakeLevel(out Room[] rooms, 0);
        Host.RunFrames(1);
        var room = rooms[0];
        room.bottomDropsCount = 1;
        PlayerPrefs.SetInt("Room1Static", 1); PlayerPrefs.SetInt("Room1BottomDropsCount", 1);
        PlayerPrefs.SetInt("Room1BottomDrop1To", 0); PlayerPrefs.SetInt("Room1BottomDrop1From", 2);
        room.OpenRoom();
        // order: Tile2 moved to index 2 -> [1,0,2]; start 1 -> [0,2,1]; the custom list's last one stays out
        Assert.Equal(new[] { "Tile0", "Tile2" }, room.sortedObjectsToDrop.ConvertAll(t => t.name));
        Assert.False(room.borderColliders.activeSelf || room.floorCollides.activeSelf);
        Assert.True(room.isOpen);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void RoomDetectionEntersTheRoomUnderThePlayer()
    {
        Host.Reset();
        var controller = MakeLevel(out Room[] rooms, 0, 20);
        var text = (Make<DevManager>("Dev").currRoomText = Make<TextMeshProUGUI>("DevText"));
        var floor = Make<BoxCollider>("Ground");
        floor.size = new Vector3(200, 1, 200);
        floor.gameObject.layer = 9;
        var checker = Make<RoomChecker>("Player");
        checker.layerMask = 1 << 9; checker.castSphereRadius = 0.2f; checker.castHeight = 3; checker.castDist = 10;
        Host.RunFrames(2);
        Assert.Same(rooms[0], controller.currentRoom);
        Assert.Equal("Room1", text.text);
        checker.transform.position = new Vector3(21, 0, 0);
        Host.RunFrames(1);
        Assert.Same(rooms[1], checker.currentRoom);
        Assert.True(rooms[1].isCameraInRoom && !rooms[0].isCameraInRoom);
        checker.transform.position = new Vector3(60, 0, 0);
        Host.RunFrames(1);
        Assert.Null(checker.currentRoom);
        Assert.Equal("", text.text);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void DoorClosesOnlyAfterEveryOpenIsClosed()
    {
        Host.Reset();
        var door = Make<RoomDoor>("Door");
        door.openRotAngles = new Vector3(0, 90, 0); door.rotSpeed = 0.3f;
        Host.RunFrames(1);
        door.OpenDoor();
        door.OpenDoor();
        door.CloseDoor();
        Host.RunFrames(60);
        Assert.Equal(90f, door.transform.localEulerAngles.y, 1);
        door.CloseDoor();
        Host.RunFrames(60);
        Assert.True(Quaternion.Angle(Quaternion.identity, door.transform.localRotation) < 0.1f);
    }

    [Fact]
    public void RoomDropDropsAndScalesEachItem()
    {
        Host.Reset();
        MakeLevel(out Room[] rooms, 0);
        Host.RunFrames(1);
        var drop = Make<RoomDropController>("Drop");
        drop.dropStartHeight = 5; drop.dropTime = drop.scaleTime = 0.5f; drop.dropItemsAddDelay = 0.2f; drop.scalePower = 2;
        var items = rooms[0].sortedObjectsToDrop;
        var scaler = items[0].gameObject.AddComponent<SinScaler>();
        bool finished = false;
        drop.DropRoom(items, rooms[0], () => finished = true);
        Host.RunSeconds(0.6f);
        Assert.True(items[0].GetChild(0).localPosition.y > 0);
        Host.RunSeconds(1.5f);
        Assert.True(finished && scaler.isActive);
        foreach (var item in items) Assert.Equal((0f, 2f), (item.GetChild(0).localPosition.y, item.GetChild(0).localScale.x));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void RespawnPointsActivateFromSaveAndTheNearestIsGiven()
    {
        Host.Reset();
        PlayerPrefs.SetInt("Game", 1);
        var controller = Make<RespawnPointsController>("Respawns");
        controller.respawnPoints = new RespawnPoint[3];
        for (int i = 0; i < 3; i++)
            (controller.respawnPoints[i] = Make<RespawnPoint>("Point" + i, controller.transform, i * 10)).hexaCode = i;
        Make<PlayerManager>("Player", null, 12);
        Host.RunFrames(1);
        Assert.True(controller.respawnPoints[1].gameObject.activeSelf);
        Assert.False(controller.respawnPoints[2].gameObject.activeSelf);
        Assert.Equal(new Vector3(10, 0, 0), controller.GetClosestRespawnPoint());
        Assert.Empty(Host.Errors);
    }
}
