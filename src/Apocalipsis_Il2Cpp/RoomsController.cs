/*
 * Sets the static instance in Awake; on Start it adds every configured room to activeRooms and
 * inits the rooms, and OnRoomEnter clears the camera flag on the previous current room before
 * setting it on the entered one.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoomsController : MonoBehaviour
{
	private void Awake()
	{
		RoomsController.instance = this;
	}

	private void Start()
	{
		this.activeRooms.AddRange(this.rooms.roomsArray);
		this.rooms.Init();
	}

	public void OnRoomEnter(Room room)
	{
		if (this.currentRoom != null)
		{
			this.currentRoom.isCameraInRoom = false;
		}
		this.currentRoom = room;
		room.isCameraInRoom = true;
	}

	public Rooms rooms;

	public GameObject roomsParent;

	public List<Room> activeRooms;

	[Header("Debug")]
	public Room currentRoom;

	public Room defaultRoom;

	public static RoomsController instance;
}
