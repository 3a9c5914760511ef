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
    }

    private void OnRoomEnter(Room room) {
    }

    private void OnRoomExit(Room room) {
    }

    public bool HasRoomNumber(int number) {
        bool result = false;
        return result;
    }

    private void OnTriggerEnter(Collider other) {
    }

    private void OnTriggerStay(Collider other) {
    }

    private void OnTriggerExit(Collider other) {
    }
}
