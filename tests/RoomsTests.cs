using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

public class RoomsTests
{
    static GameObject Child(string name, Transform parent, Vector3 pos = default)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.position = pos;
        return go;
    }

    static T Make<T>(string name, Transform parent = null, Vector3 pos = default) where T : Component
        => Child(name, parent, pos).AddComponent<T>();

    // A room as a scene holds it: three drop tiles (each with a visual child), a border box of 10 around x, a floor.
    static Room MakeRoom(string name, Transform parent, float x)
    {
        var room = Make<Room>(name, parent);
        var go = room.gameObject;
        room.staticObjects = Child(name + "Static", go.transform);
        for (int i = 0; i < 3; i++) Child("Visual", Child("Tile" + i, room.staticObjects.transform, new Vector3(x + i, 0, 0)).transform);
        room.dynamicObjects = Child(name + "Dynamic", go.transform);
        room.borderColliders = Child("Border", go.transform);
        Make<BoxCollider>("Box", room.borderColliders.transform, new Vector3(x, 0, 0)).size = Vector3.one * 10;
        room.floorCollides = Child("Floor", go.transform);
        room.openerDatas = new Room.OpenerData[0];
        room.onRoomSpawned = new UnityEvent();
        return room;
    }

    // RoomsController over a Rooms parent holding the given rooms; Save's data is loaded as the game's start does.
    static RoomsController MakeLevel(float[] xs, out Room[] rooms)
    {
        Save.isLoaded = false;
        var parent = Make<Rooms>("Rooms");
        rooms = new Room[xs.Length];
        for (int i = 0; i < xs.Length; i++) rooms[i] = MakeRoom("Room" + (i + 1), parent.transform, xs[i]);
        parent.roomsArray = rooms;
        var controller = Make<RoomsController>("RoomsController");
        controller.rooms = parent;
        return controller;
    }

    static Quest MakeQuest(string key, List<string> log)
    {
        var quest = Make<Quest>(key);
        quest.key = key;
        quest.reqQuests = new Quest[0];
        quest.onCompleteOnStart = new UnityEvent();
        quest.onCompleteOnStart.AddListener(() => log.Add(key + " complete"));
        quest.onNotCompleteOnStart = new UnityEvent();
        quest.onNotCompleteOnStart.AddListener(() => log.Add(key + " not complete"));
        quest.onComplete = new UnityEvent();
        quest.onCompleteAction = new UnityEvent<System.Action>();
        return quest;
    }

    [Fact]
    public void QuestsLoadOnceARoomIsCurrentAndWaitForRequiredQuests()
    {
        Host.Reset();
        PlayerPrefs.SetInt("first", 1);
        var controller = MakeLevel(new[] { 0f }, out Room[] rooms);
        var log = new List<string>();
        var second = MakeQuest("second", log);
        var first = MakeQuest("first", log);
        second.reqQuests = new[] { first };
        Host.RunFrames(5);
        Assert.Empty(log);
        controller.OnRoomEnter(rooms[0]);
        Host.RunFrames(5);
        Assert.Equal(new[] { "first complete", "second not complete" }, log);
        Assert.True(first.inited && first.isComplete && second.inited && !second.isComplete);

        second.OnComplete();
        Assert.True(second.isComplete);
        var again = MakeQuest("second", log);
        Host.RunFrames(3);
        Assert.True(again.isComplete);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void RoomsInitOnceSaveIsLoaded()
    {
        Host.Reset();
        var controller = MakeLevel(new[] { 0f, 20f }, out Room[] rooms);
        Host.RunFrames(2);
        Assert.Null(rooms[1].roomName);
        Save.Load();
        Assert.Equal("Room2", rooms[1].roomName);
        Assert.Equal(2, rooms[1].roomNumber);
        Assert.Equal(new[] { "Tile2", "Tile1", "Tile0" }, rooms[0].sortedObjectsToDrop.ConvertAll(t => t.name));
        Assert.Same(controller.rooms.gameObject, controller.roomsParent);
        Assert.Equal(rooms, controller.activeRooms);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void OpenRoomAppliesSavedDropStartAndOrder()
    {
        Host.Reset();
        MakeLevel(new[] { 0f }, out Room[] rooms);
        Save.Load();
        Host.RunFrames(1);
        var room = rooms[0];
        PlayerPrefs.SetInt("Room1Static", 1);
        PlayerPrefs.SetInt("Room1BottomDropsCount", 1);
        PlayerPrefs.SetInt("Room1BottomDrop1To", 0);
        PlayerPrefs.SetInt("Room1BottomDrop1From", 2);
        room.OpenRoom();
        // saved order: Tile2 moved to index 2 -> [1,0,2]; drop start 1 -> [0,2,1]; custom list keeps its last one out
        Assert.Equal(new[] { "Tile0", "Tile2" }, room.sortedObjectsToDrop.ConvertAll(t => t.name));
        Assert.False(room.borderColliders.activeSelf);
        Assert.False(room.floorCollides.activeSelf);
        Assert.True(room.isOpen);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void RoomDetectionEntersTheRoomUnderThePlayer()
    {
        Host.Reset();
        var controller = MakeLevel(new[] { 0f, 20f }, out Room[] rooms);
        var text = Make<TextMeshProUGUI>("DevText");
        Make<DevManager>("Dev").currRoomText = text;
        var floor = Make<BoxCollider>("Ground", null, new Vector3(0, -0.5f, 0));
        floor.size = new Vector3(200, 1, 200);
        floor.gameObject.layer = 9;
        var checker = Make<RoomChecker>("Player");
        checker.layerMask = 1 << 9;
        checker.castSphereRadius = 0.2f;
        checker.castHeight = 3;
        checker.castDist = 10;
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
    public void DoorTurnsOpenAndClosesOnlyAfterEveryOpenIsClosed()
    {
        Host.Reset();
        var door = Make<RoomDoor>("Door");
        door.openRotAngles = new Vector3(0, 90, 0);
        door.rotSpeed = 0.3f;
        Host.RunFrames(1);
        door.OpenDoor();
        door.OpenDoor();
        Host.RunFrames(60);
        Assert.Equal(90f, door.transform.localEulerAngles.y, 1);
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
        MakeLevel(new[] { 0f }, out Room[] rooms);
        Save.Load();
        Host.RunFrames(1);
        var drop = Make<RoomDropController>("Drop");
        drop.dropStartHeight = 5; drop.dropTime = 0.5f; drop.dropItemsAddDelay = 0.2f;
        drop.scalePower = 2; drop.scaleTime = 0.5f;
        var items = rooms[0].sortedObjectsToDrop;
        var scaler = items[0].gameObject.AddComponent<SinScaler>();
        scaler.isActive = true;
        bool finished = false;
        drop.DropRoom(items, rooms[0], () => finished = true);
        Host.RunSeconds(0.6f);
        Assert.False(scaler.isActive);
        Assert.True(items[0].GetChild(0).localPosition.y > 0);
        Assert.Equal(5f, items[2].GetChild(0).localPosition.y);
        Host.RunSeconds(1.5f);
        Assert.True(finished && scaler.isActive);
        foreach (var item in items)
        {
            Assert.Equal(0f, item.GetChild(0).localPosition.y, 3);
            Assert.Equal(2f, item.GetChild(0).localScale.x, 3);
        }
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
        {
            controller.respawnPoints[i] = Make<RespawnPoint>("Point" + i, controller.transform, new Vector3(i * 10, 0, 0));
            controller.respawnPoints[i].hexaCode = i;
        }
        Make<PlayerManager>("Player", null, new Vector3(12, 0, 3));
        Host.RunFrames(1);
        Assert.True(controller.respawnPoints[1].gameObject.activeSelf);
        Assert.False(controller.respawnPoints[2].gameObject.activeSelf);
        Assert.Equal(new Vector3(10, 0, 0), controller.GetClosestRespawnPoint());
        Assert.Empty(Host.Errors);
    }
}
