/*
 * Tracks which room the object stands in. Each frame, unless stopped, it sphere-casts down from
 * castHeight above the object to find a floor point, then checks the active rooms from
 * RoomsController in list order. The first room with floor colliders whose border collider bounds
 * contain that point becomes current, and RoomsController and DevManager are told when it changes.
 * When no room matches, the current room is cleared and the room text reset; when the cast misses,
 * floorPoint is set to zero once and rooms are checked again.
 */
using System;
using UnityEngine;

public class RoomChecker : MonoBehaviour
{
	private void Update()
	{
		if (!this.isStoped)
		{
			RaycastHit hit;
			if (Physics.SphereCast(base.transform.position + this.castHeight * Vector3.up, this.castSphereRadius, Vector3.down, out hit, this.castDist, this.layerMask))
			{
				this.floorPoint = hit.point;
				this.UpdateRoom();
				return;
			}
			// A zero floorPoint marks a lost floor, so losing the floor triggers only one update
			// rather than one per frame.
			if (this.floorPoint != Vector3.zero)
			{
				this.floorPoint = Vector3.zero;
				this.UpdateRoom();
			}
		}
	}

	public void SetActiveChecker(bool value)
	{
		this.isStoped = !value;
	}

	private void UpdateRoom()
	{
		for (int i = 0; i < RoomsController.instance.activeRooms.Count; i++)
		{
			if (RoomsController.instance.activeRooms[i] != null)
			{
				// Bounds come from the colliders under borderColliders, and rooms without
				// floorCollides are skipped even if they contain the point.
				Bounds bounds = RoomsController.instance.activeRooms[i].borderColliders.GetChildColliders().GetBounds();
				if (RoomsController.instance.activeRooms[i].floorCollides != null && bounds.Contains(this.floorPoint))
				{
					// Entering is reported only when there is no current room or the match is a
					// different room, so staying in one room raises nothing.
					if ((this.currentRoom != null && this.currentRoom.gameObject != RoomsController.instance.activeRooms[i].gameObject) || this.currentRoom == null)
					{
						this.OnNewRoomEnter(RoomsController.instance.activeRooms[i]);
					}
					return;
				}
			}
		}
		if (this.currentRoom != null)
		{
			this.currentRoom = null;
			DevManager.instance.SetCurrRoomText(null);
		}
	}

	private void OnNewRoomEnter(Room room)
	{
		this.currentRoom = room;
		RoomsController.instance.OnRoomEnter(room);
		DevManager.instance.SetCurrRoomText(room.transform);
	}

	private void OnDrawGizmos()
	{
		if (this.drawGizmo)
		{
			Vector3 start = base.transform.position + this.castHeight * Vector3.up;
			Vector3 to = start + this.castDist * Vector3.down;
			Gizmos.DrawWireSphere(start, this.castSphereRadius);
			Gizmos.DrawLine(start, to);
		}
	}

	public Room currentRoom;

	[Header("CastSettings")]
	[Space(15f)]
	public LayerMask layerMask;

	public float castSphereRadius;

	public float castHeight;

	public float castDist;

	[Space(15f)]
	[Header("Editor")]
	public bool drawGizmo;

	[Space(15f)]
	[Header("Debug")]
	public Vector3 floorPoint;

	public bool isStoped;
}
