/*
 * Sets up one room: Init collects the active children of staticObjects as a drop list sorted by x,
 * takes the room number from its name, and restores its saved open state. A value per room name is
 * saved, where 2 means opened and 1 means only its openers are restored. OpenRoom replays the
 * saved reorders of the drop list, rotates it, restores openers, turns off the room's colliders,
 * then removes some static objects or hides the dynamic ones in a safe room, and saves.
 * UpdateOpeners opens every child RoomDoor for each opener saved as used.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Room : MonoBehaviour
{
	public void Init()
	{
		this.sortedObjectsToDrop = this.staticObjects.transform.GetActiveChildren();
		// Sorts descending by x, so children at x 3, 7, 5 come out as 7, 5, 3; the scan in
		// RemoveFromRoomDrop relies on this order.
		this.sortedObjectsToDrop.Sort((Transform a, Transform b) => b.transform.position.x.CompareTo(a.transform.position.x));
		this.SetNameAndNumber();
		if (RoomsController.instance.roomsParent == null)
		{
			// The first room to Init makes its own parent the shared roomsParent.
			RoomsController.instance.roomsParent = base.gameObject.transform.parent.gameObject;
		}
		this.LoadOpen();
	}

	private void SetNameAndNumber()
	{
		this.roomName = base.gameObject.name;
		// Takes the last character's numeric value, so "Room3" gives 3; char.GetNumericValue
		// returns -1 for a non-digit.
		this.roomNumber = (int)char.GetNumericValue(this.roomName[this.roomName.Length - 1]);
	}

	private void LoadOpen()
	{
		// Above 1 reopens the room fully; exactly 1 only restores openers and resets
		// curstomDropList; 0 or less does nothing.
		int openState = PlayerPrefsManager.GetInt(this.roomName);
		if (openState > 1)
		{
			this.OpenRoom();
			this.SetActiveRoomObjects();
			return;
		}
		if (openState == 1)
		{
			this.UpdateOpeners();
			this.curstomDropList = false;
		}
	}

	private void SaveOpen()
	{
		// State 2 when the room is open or has no dynamic children (or no dynamicObjects at all),
		// otherwise 1.
		int openState = (this.isOpen || this.dynamicObjects == null || this.dynamicObjects.transform.childCount <= 0) ? 2 : 1;
		// The stored state only ever rises, so reaching 2 is never overwritten by 1.
		if (openState > PlayerPrefsManager.GetInt(this.roomName))
		{
			PlayerPrefsManager.SetInt(this.roomName, openState);
		}
	}

	private void SetActiveRoomObjects()
	{
		// Objects whose name contains "Room" are excluded by the predicate.
		Predicate<GameObject> predicate = (GameObject objectToSet) => !objectToSet.name.Contains("Room");
		this.staticObjects.SetActiveDowntoOneRecursively(predicate);
		this.dynamicObjects.SetActiveDowntoOneRecursively(predicate);
	}

	public void RemoveFromRoomDrop(Transform transform)
	{
		// Rooms with fewer drop objects than bottomDropsCount are left unchanged.
		if (this.sortedObjectsToDrop.Count < this.bottomDropsCount)
		{
			return;
		}
		int index = 0;
		// Because the list runs from high to low x, the scan stops at the first entry left of the
		// target. With A at 9, B at 6 and C at 2, removing B turns [A,B,C] into [A,C,B].
		while (index < this.sortedObjectsToDrop.Count && this.sortedObjectsToDrop[index].position.x >= transform.position.x)
		{
			if (this.sortedObjectsToDrop[index] == transform)
			{
				this.curstomDropList = true;
				Transform item = this.sortedObjectsToDrop[index];
				this.sortedObjectsToDrop.RemoveAt(index);
				this.sortedObjectsToDrop.Add(item);
				break;
			}
			index++;
		}
	}

	private void SetOpenDropObjectsList()
	{
		// Rotates the list left by the saved start index, clamped to between min(1, count) and
		// count. With four objects and a saved 0, start becomes 1 and [a,b,c,d] turns into
		// [b,c,d,a].
		int startIndex = Mathf.Clamp(PlayerPrefsManager.GetInt(this.staticObjects.name), Mathf.Min(1, this.sortedObjectsToDrop.Count), this.sortedObjectsToDrop.Count);
		Transform[] objects = new Transform[this.sortedObjectsToDrop.Count];
		this.sortedObjectsToDrop.CopyTo(objects);
		this.sortedObjectsToDrop.Clear();
		for (int i = startIndex; i < objects.Length; i++)
		{
			this.sortedObjectsToDrop.Add(objects[i]);
		}
		for (int j = 0; j < startIndex; j++)
		{
			this.sortedObjectsToDrop.Add(objects[j]);
		}
	}

	/// <summary>
	/// Each pass keeps the first visible renderer found from i onward and swaps it into slot i, so
	/// visible renderers end up ahead of invisible ones.
	/// </summary>
	public void SelectionSort(MeshRenderer[] renderers)
	{
		for (int i = 0; i < renderers.Length; i++)
		{
			int selected = i;
			for (int j = i; j < renderers.Length; j++)
			{
				if (renderers[j].isVisible && !renderers[selected].isVisible)
				{
					selected = j;
				}
			}
			MeshRenderer meshRenderer = renderers[selected];
			renderers[selected] = renderers[i];
			renderers[i] = meshRenderer;
		}
	}

	public void OnRoomSpawnedEvents()
	{
		this.onRoomSpawned.Invoke();
		if (this.followCameraSettings != null)
		{
			FollowCamera.instance.SetFollowCameraSettings(this.followCameraSettings);
		}
	}

	public void UpdateOpeners()
	{
		if (this.openerDatas.Length != 0)
		{
			RoomDoor[] roomDoors = base.GetComponentsInChildren<RoomDoor>(true);
			for (int i = 0; i < this.openerDatas.Length; i++)
			{
				// An opener saved as 1 is shown and opens every RoomDoor in the room, including
				// inactive ones; each such opener raises each door's open count once more.
				if (PlayerPrefsManager.GetInt(this.openerDatas[i].openerObject.name) == 1)
				{
					this.openerDatas[i].openerObject.SetActive(true);
					for (int j = 0; j < roomDoors.Length; j++)
					{
						roomDoors[j].OpenDoor();
					}
				}
			}
		}
	}

	public void UpdateAllSpawnOnStart()
	{
		if (this.enemieRoomSpawner != null)
		{
			this.enemieRoomSpawner.StartSpawn(this.enemieRoomSpawner.spawnAllOnStart);
		}
	}

	private void LoadDropAreasData()
	{
		if (this.sortedObjectsToDrop.Count < this.bottomDropsCount)
		{
			return;
		}
		// Saved moves are replayed in order from 1: the entry at the "To" index is taken out and
		// reinserted at the "From" index, so changing the order changes the result.
		int savedDropsCount = PlayerPrefsManager.GetInt(this.roomName + "BottomDropsCount");
		if (savedDropsCount > 0)
		{
			this.curstomDropList = true;
			for (int i = 0; i < savedDropsCount; i++)
			{
				string toKey = this.roomName + "BottomDrop" + (i + 1).ToString() + "To";
				string fromKey = this.roomName + "BottomDrop" + (i + 1).ToString() + "From";
				Transform item = this.sortedObjectsToDrop[PlayerPrefsManager.GetInt(toKey)];
				this.sortedObjectsToDrop.RemoveAt(PlayerPrefsManager.GetInt(toKey));
				this.sortedObjectsToDrop.Insert(PlayerPrefsManager.GetInt(fromKey), item);
			}
		}
	}

	public void OpenRoom()
	{
		// isOpen stays false while the room opens, then is set true just before SaveOpen, so the
		// state saved here is always 2.
		this.isOpen = false;
		this.LoadDropAreasData();
		this.SetOpenDropObjectsList();
		this.UpdateOpeners();
		if (this.borderColliders != null)
		{
			this.borderColliders.SetActive(false);
		}
		if (this.floorCollides != null)
		{
			this.floorCollides.SetActive(false);
		}
		if (!this.isSafeRoom)
		{
			this.staticObjects.transform.RemoveFewObjects(this.sortedObjectsToDrop, this.bottomDropsCount, this.curstomDropList);
		}
		else
		{
			this.dynamicObjects.SetActive(false);
		}
		this.isOpen = true;
		this.SaveOpen();
	}

	private void OnDrawGizmos()
	{
		// For each opener with a loot area, draws three lines: from the border along the ground to
		// the area's x, up to height 15, then back across to the border's x.
		foreach (Room.OpenerData openerData in this.openerDatas)
		{
			if (openerData.lootDropArea != null)
			{
				Vector3 lineStart = this.borderColliders.transform.position;
				lineStart.z = 0f;
				Vector3 lineEnd = new Vector3(openerData.lootDropArea.transform.position.x, 0f, 0f);
				Color color = new Color(0.8f, 0f, 0.02f, 1f);
				Debug.DrawLine(lineStart, lineEnd, color);
				lineStart = lineEnd;
				lineEnd = new Vector3(lineStart.x, 15f, 0f);
				color = new Color(1f, 0.6f, 0f, 1f);
				Debug.DrawLine(lineStart, lineEnd, color);
				lineStart = lineEnd;
				lineEnd = new Vector3(this.borderColliders.transform.position.x, lineStart.y, 0f);
				color = Color.magenta;
				Debug.DrawLine(lineStart, lineEnd, color);
			}
		}
	}

	public bool isOpenOnStart;

	[Header("RoomObjects")]
	[Space(15f)]
	public GameObject staticObjects;

	public GameObject dynamicObjects;

	[Space(15f)]
	[Header("RoomFeatures")]
	public bool isSafeRoom;

	[Header("Colliders")]
	[Space(15f)]
	public GameObject floorCollides;

	public GameObject borderColliders;

	[Space(15f)]
	[Header("Openers")]
	public Room.OpenerData[] openerDatas;

	[Space(15f)]
	[Header("Opening")]
	public Transform roomStartTransform;

	/// <summary>
	/// The minimum list size before drop reordering or loading takes effect, and the count passed
	/// to RemoveFewObjects.
	/// </summary>
	public int bottomDropsCount;

	public bool curstomDropList;

	/// <summary>
	/// Rebuilt by Init and reordered by RemoveFromRoomDrop, LoadDropAreasData and
	/// SetOpenDropObjectsList before OpenRoom uses it.
	/// </summary>
	public List<Transform> sortedObjectsToDrop;

	[Space(15f)]
	[Header("RoomSpawn")]
	public UnityEvent onRoomSpawned;

	[Space(15f)]
	[Header("CameraSettings")]
	public FollowCameraSettings followCameraSettings;

	[Space(15f)]
	[Header("EditorTools")]
	public bool eOpen;

	[Space(15f)]
	[Header("Debug")]
	public string roomName;

	public int roomNumber;

	public bool isOpen;

	public bool isCameraInRoom;

	public EnemieRoomSpawner enemieRoomSpawner;

	public DoorWayController doorWayController;

	public World chestCreator;

	[Serializable]
	public struct OpenerData
	{
		public int id;

		public GameObject openerObject;

		public LootDropArea lootDropArea;

		public Room reqRoom;
	}
}
