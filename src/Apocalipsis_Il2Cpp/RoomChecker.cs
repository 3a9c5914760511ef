using System;
using UnityEngine;

// Token: 0x020000D9 RID: 217
public class RoomChecker : MonoBehaviour
{
	// Token: 0x06000479 RID: 1145 RVA: 0x0001BFD8 File Offset: 0x0001A1D8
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
			if (this.floorPoint != Vector3.zero)
			{
				this.floorPoint = Vector3.zero;
				this.UpdateRoom();
			}
		}
	}

	// Token: 0x0600047A RID: 1146 RVA: 0x0001BFB1 File Offset: 0x0001A1B1
	public void SetActiveChecker(bool value)
	{
		this.isStoped = !value;
	}

	// Token: 0x0600047B RID: 1147 RVA: 0x0001C060 File Offset: 0x0001A260
	private void UpdateRoom()
	{
		for (int i = 0; i < RoomsController.instance.activeRooms.Count; i++)
		{
			if (RoomsController.instance.activeRooms[i] != null)
			{
				Bounds bounds = RoomsController.instance.activeRooms[i].borderColliders.GetChildColliders().GetBounds();
				if (RoomsController.instance.activeRooms[i].floorCollides != null && bounds.Contains(this.floorPoint))
				{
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

	// Token: 0x0600047C RID: 1148 RVA: 0x0001C166 File Offset: 0x0001A366
	private void OnNewRoomEnter(Room room)
	{
		this.currentRoom = room;
		RoomsController.instance.OnRoomEnter(room);
		DevManager.instance.SetCurrRoomText(room.transform);
	}

	// Token: 0x0600047D RID: 1149 RVA: 0x0001C190 File Offset: 0x0001A390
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

	// Token: 0x040004E7 RID: 1255
	[Header("CastSettings")]
	[Space(15f)]
	public LayerMask layerMask;

	// Token: 0x040004E8 RID: 1256
	public float castSphereRadius;

	// Token: 0x040004E9 RID: 1257
	public float castHeight;

	// Token: 0x040004EA RID: 1258
	public float castDist;

	// Token: 0x040004EB RID: 1259
	[Space(15f)]
	[Header("Editor")]
	public bool drawGizmo;

	// Token: 0x040004EC RID: 1260
	[Space(15f)]
	[Header("Debug")]
	public Vector3 floorPoint;

	// Token: 0x040004ED RID: 1261
	public bool isStoped;
}
