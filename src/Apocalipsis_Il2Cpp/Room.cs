using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Room : MonoBehaviour
{
	public void Init()
	{
		this.sortedObjectsToDrop = this.staticObjects.transform.GetActiveChildren();
		this.sortedObjectsToDrop.Sort((Transform a, Transform b) => b.transform.position.x.CompareTo(a.transform.position.x));
		this.SetNameAndNumber();
		if (RoomsController.instance.roomsParent == null)
		{
			RoomsController.instance.roomsParent = base.gameObject.transform.parent.gameObject;
		}
		this.LoadOpen();
	}

	private void SetNameAndNumber()
	{
		this.roomName = base.gameObject.name;
		this.roomNumber = (int)char.GetNumericValue(this.roomName[this.roomName.Length - 1]);
	}

	private void LoadOpen()
	{
		int num = PlayerPrefsManager.GetInt(this.roomName);
		if (num > 1)
		{
			this.OpenRoom();
			this.SetActiveRoomObjects();
			return;
		}
		if (num == 1)
		{
			this.UpdateOpeners();
			this.curstomDropList = false;
		}
	}

	private void SaveOpen()
	{
		int num = (this.isOpen || this.dynamicObjects == null || this.dynamicObjects.transform.childCount <= 0) ? 2 : 1;
		if (num > PlayerPrefsManager.GetInt(this.roomName))
		{
			PlayerPrefsManager.SetInt(this.roomName, num);
		}
	}

	private void SetActiveRoomObjects()
	{
		Predicate<GameObject> predicate = (GameObject objectToSet) => !objectToSet.name.Contains("Room");
		this.staticObjects.SetActiveDowntoOneRecursively(predicate);
		this.dynamicObjects.SetActiveDowntoOneRecursively(predicate);
	}

	public void RemoveFromRoomDrop(Transform transform)
	{
		if (this.sortedObjectsToDrop.Count < this.bottomDropsCount)
		{
			return;
		}
		int num = 0;
		while (num < this.sortedObjectsToDrop.Count && this.sortedObjectsToDrop[num].position.x >= transform.position.x)
		{
			if (this.sortedObjectsToDrop[num] == transform)
			{
				this.curstomDropList = true;
				Transform item = this.sortedObjectsToDrop[num];
				this.sortedObjectsToDrop.RemoveAt(num);
				this.sortedObjectsToDrop.Add(item);
				break;
			}
			num++;
		}
	}

	private void SetOpenDropObjectsList()
	{
		int num = Mathf.Clamp(PlayerPrefsManager.GetInt(this.staticObjects.name), Mathf.Min(1, this.sortedObjectsToDrop.Count), this.sortedObjectsToDrop.Count);
		Transform[] array = new Transform[this.sortedObjectsToDrop.Count];
		this.sortedObjectsToDrop.CopyTo(array);
		this.sortedObjectsToDrop.Clear();
		for (int i = num; i < array.Length; i++)
		{
			this.sortedObjectsToDrop.Add(array[i]);
		}
		for (int j = 0; j < num; j++)
		{
			this.sortedObjectsToDrop.Add(array[j]);
		}
	}

	public void SelectionSort(MeshRenderer[] nums)
	{
		for (int i = 0; i < nums.Length; i++)
		{
			int num = i;
			for (int j = i; j < nums.Length; j++)
			{
				if (nums[j].isVisible && !nums[num].isVisible)
				{
					num = j;
				}
			}
			MeshRenderer meshRenderer = nums[num];
			nums[num] = nums[i];
			nums[i] = meshRenderer;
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
			RoomDoor[] componentsInChildren = base.GetComponentsInChildren<RoomDoor>(true);
			for (int i = 0; i < this.openerDatas.Length; i++)
			{
				if (PlayerPrefsManager.GetInt(this.openerDatas[i].openerObject.name) == 1)
				{
					this.openerDatas[i].openerObject.SetActive(true);
					RoomDoor[] array = componentsInChildren;
					for (int j = 0; j < array.Length; j++)
					{
						array[j].OpenDoor();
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
		int num = PlayerPrefsManager.GetInt(this.roomName + "BottomDropsCount");
		if (num > 0)
		{
			this.curstomDropList = true;
			for (int i = 0; i < num; i++)
			{
				string key = this.roomName + "BottomDrop" + (i + 1).ToString() + "To";
				string key2 = this.roomName + "BottomDrop" + (i + 1).ToString() + "From";
				Transform item = this.sortedObjectsToDrop[PlayerPrefsManager.GetInt(key)];
				this.sortedObjectsToDrop.RemoveAt(PlayerPrefsManager.GetInt(key));
				this.sortedObjectsToDrop.Insert(PlayerPrefsManager.GetInt(key2), item);
			}
		}
	}

	public void OpenRoom()
	{
		this.isOpen = false;
		this.LoadDropAreasData();
		this.SetOpenDropObjectsList();
		this.UpdateOpeners();
		GameObject gameObject = this.borderColliders;
		if (gameObject != null)
		{
			gameObject.SetActive(false);
		}
		GameObject gameObject2 = this.floorCollides;
		if (gameObject2 != null)
		{
			gameObject2.SetActive(false);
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
		foreach (Room.OpenerData openerData in this.openerDatas)
		{
			if (openerData.lootDropArea != null)
			{
				Vector3 position = this.borderColliders.transform.position;
				position.z = 0f;
				Vector3 position2 = new Vector3(openerData.lootDropArea.transform.position.x, 0f, 0f);
				Color color = new Color(0.8f, 0f, 0.02f, 1f);
				Debug.DrawLine(position, position2, color);
				position = position2;
				position2 = new Vector3(position.x, 15f, 0f);
				color = new Color(1f, 0.6f, 0f, 1f);
				Debug.DrawLine(position, position2, color);
				position = position2;
				position2 = new Vector3(this.borderColliders.transform.position.x, position.y, 0f);
				color = new Color(1f, 0f, 1f, 1f);
				Debug.DrawLine(position, position2, color);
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

	public int bottomDropsCount;

	public bool curstomDropList;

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
