using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

// Token: 0x020000D7 RID: 215
public class Room : MonoBehaviour
{
	// Token: 0x06000465 RID: 1125 RVA: 0x0001B044 File Offset: 0x00019244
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

	// Token: 0x06000466 RID: 1126 RVA: 0x0001AF92 File Offset: 0x00019192
	private void SetNameAndNumber()
	{
		this.roomName = base.gameObject.name;
		this.roomNumber = (int)char.GetNumericValue(this.roomName[this.roomName.Length - 1]);
	}

	// Token: 0x06000467 RID: 1127 RVA: 0x0001AEF8 File Offset: 0x000190F8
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

	// Token: 0x06000468 RID: 1128 RVA: 0x0001AFC8 File Offset: 0x000191C8
	private void SaveOpen()
	{
		int num = (this.isOpen || this.dynamicObjects == null || this.dynamicObjects.transform.childCount <= 0) ? 2 : 1;
		if (num > PlayerPrefsManager.GetInt(this.roomName))
		{
			PlayerPrefsManager.SetInt(this.roomName, num);
		}
	}

	// Token: 0x06000469 RID: 1129 RVA: 0x0001B010 File Offset: 0x00019210
	private void SetActiveRoomObjects()
	{
		Predicate<GameObject> predicate = (GameObject objectToSet) => !objectToSet.name.Contains("Room");
		this.staticObjects.SetActiveDowntoOneRecursively(predicate);
		this.dynamicObjects.SetActiveDowntoOneRecursively(predicate);
	}

	// Token: 0x0600046A RID: 1130 RVA: 0x0001B050 File Offset: 0x00019250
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

	// Token: 0x0600046B RID: 1131 RVA: 0x0001B0EC File Offset: 0x000192EC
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

	// Token: 0x0600046C RID: 1132 RVA: 0x0001B394 File Offset: 0x00019594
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

	// Token: 0x0600046D RID: 1133 RVA: 0x0001B078 File Offset: 0x00019278
	public void OnRoomSpawnedEvents()
	{
		this.onRoomSpawned.Invoke();
		if (this.followCameraSettings != null)
		{
			FollowCamera.instance.SetFollowCameraSettings(this.followCameraSettings);
		}
	}

	// Token: 0x0600046E RID: 1134 RVA: 0x0001B3FC File Offset: 0x000195FC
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

	// Token: 0x0600046F RID: 1135 RVA: 0x0001B490 File Offset: 0x00019690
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

	// Token: 0x06000470 RID: 1136 RVA: 0x0001B590 File Offset: 0x00019790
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

	// Token: 0x06000471 RID: 1137 RVA: 0x0001B620 File Offset: 0x00019820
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

	// Token: 0x040004CA RID: 1226
	public bool isOpenOnStart;

	// Token: 0x040004CB RID: 1227
	[Header("RoomObjects")]
	[Space(15f)]
	public GameObject staticObjects;

	// Token: 0x040004CC RID: 1228
	public GameObject dynamicObjects;

	// Token: 0x040004CD RID: 1229
	[Space(15f)]
	[Header("RoomFeatures")]
	public bool isSafeRoom;

	// Token: 0x040004CE RID: 1230
	[Header("Colliders")]
	[Space(15f)]
	public GameObject floorCollides;

	// Token: 0x040004CF RID: 1231
	public GameObject borderColliders;

	// Token: 0x040004D0 RID: 1232
	[Space(15f)]
	[Header("Openers")]
	public Room.OpenerData[] openerDatas;

	// Token: 0x040004D1 RID: 1233
	[Space(15f)]
	[Header("Opening")]
	public Transform roomStartTransform;

	// Token: 0x040004D2 RID: 1234
	public int bottomDropsCount;

	// Token: 0x040004D3 RID: 1235
	public bool curstomDropList;

	// Token: 0x040004D4 RID: 1236
	public List<Transform> sortedObjectsToDrop;

	// Token: 0x040004D5 RID: 1237
	[Space(15f)]
	[Header("RoomSpawn")]
	public UnityEvent onRoomSpawned;

	// Token: 0x040004D6 RID: 1238
	[Space(15f)]
	[Header("CameraSettings")]
	public FollowCameraSettings followCameraSettings;

	// Token: 0x040004D7 RID: 1239
	[Space(15f)]
	[Header("EditorTools")]
	public bool eOpen;

	// Token: 0x040004D8 RID: 1240
	[Space(15f)]
	[Header("Debug")]
	public string roomName;

	// Token: 0x040004D9 RID: 1241
	public int roomNumber;

	// Token: 0x040004DA RID: 1242
	public bool isOpen;

	public bool isCameraInRoom;

	public EnemieRoomSpawner enemieRoomSpawner;

	public DoorWayController doorWayController;

	public World chestCreator;

	// Token: 0x020000D8 RID: 216
	[Serializable]
	public struct OpenerData
	{
		// Token: 0x040004DB RID: 1243
		public int id;

		// Token: 0x040004DC RID: 1244
		public GameObject openerObject;

		// Token: 0x040004DD RID: 1245
		public LootDropArea lootDropArea;

		// Token: 0x040004DE RID: 1246
		public Room reqRoom;
	}
}
