/*
 * Keeps the rooms whose spawn areas currently overlap the player, refreshed by trigger stay calls,
 * so HasRoomNumber can report whether the player is in a given room.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerRoomSpawnChecker : MonoBehaviour
{
    public List<Room> rooms;

    private float checkerTimer;

    public static PlayerRoomSpawnChecker instance;

    private void Awake() {
        instance = this;
    }

    private void Update() {
        checkerTimer += Time.deltaTime;
        // If no trigger contact has reset the timer for more than two physics steps, the list is
        // treated as stale and cleared, which covers missed exit events.
        if (checkerTimer > Time.fixedDeltaTime * 2)
            rooms.Clear();
    }

    private void OnRoomEnter(Room room) {
        checkerTimer = 0;
        if (!rooms.Contains(room))
            rooms.Add(room);
    }

    private void OnRoomExit(Room room) {
        rooms.Remove(room);
    }

    public bool HasRoomNumber(int number) {
        return rooms.Exists(room => room.roomNumber == number);
    }

    private void OnTriggerEnter(Collider other) {
        RoomPlayerEnterSpawnArea area = other.GetComponent<RoomPlayerEnterSpawnArea>();
        if (area)
            OnRoomEnter(area.room);
    }

    private void OnTriggerStay(Collider other) {
        OnTriggerEnter(other);
    }

    private void OnTriggerExit(Collider other) {
        RoomPlayerEnterSpawnArea area = other.GetComponent<RoomPlayerEnterSpawnArea>();
        if (area)
            OnRoomExit(area.room);
    }
}
