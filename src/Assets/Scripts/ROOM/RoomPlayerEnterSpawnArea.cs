/*
 * Looks up the Room on this object or a parent in Awake and keeps it in room.
 */
using UnityEngine;

public class RoomPlayerEnterSpawnArea : MonoBehaviour
{
    public Room room;

    private void Awake()
    {
        room = GetComponentInParent<Room>();
    }
}
