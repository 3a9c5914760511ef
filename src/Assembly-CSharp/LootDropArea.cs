/*
 * Tracks how much of each required loot type has been delivered to this area and saves each count
 * in PlayerPrefs under the area key joined with the requirement key. CustomInit loads the counts
 * and draws them, either from Start or later from another caller when customInit is set. AddLoot
 * raises one requirement, saves it, refreshes its visual and pulses. Once every requirement is
 * met, Complete fires onComplete and, one frame later, opens and drops each room whose opener
 * points at this area. The area is then hidden or reset.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class LootDropArea : MonoBehaviour
{
	/// <summary>
	/// One requirement; key is its PlayerPrefs suffix and complete caches currAmount &gt;=
	/// reqAmount.
	/// </summary>
	[Serializable]
	public class ReqLootData
	{
		public LootData.LootType lootType;

		public int reqAmount;

		public int preferDropAmount;

		[Space(5f)]
		public string key;

		public int currAmount;

		public int currAmountForCheck;

		[Space(5f)]
		public bool complete;
	}

	public string key;

	[Header("Settings")]
	[Space(15f)]
	public bool customInit;

	public bool hideOnComplete;

	public bool resetOnComplete;

	[Header("DropSettings")]
	[Space(15f)]
	public Transform dropEndTransform;

	[Header("Data")]
	[Space(15f)]
	public ReqLootData[] reqLootDatas;

	[Header("Events")]
	[Space(15f)]
	public UnityEvent onComplete;

	[Header("Debug")]
	[Space(15f)]
	public bool isComplete;

	private Animator anims;

	private ReqLootVisual reqLootVisual;

	private void Awake()
	{
		this.anims = base.GetComponent<Animator>();
		this.reqLootVisual = base.GetComponentInChildren<ReqLootVisual>();
	}

	private void Start()
	{
		if (!this.customInit)
		{
			this.CustomInit();
		}
	}

	public void CustomInit()
	{
		this.LoadData();
		this.UpdateLootVisual();
	}

	private void LoadData()
	{
		// A count that was never saved reads as 0. Example: reqAmount 10 with 7 saved gives
		// complete false.
		foreach (ReqLootData reqLootData in this.reqLootDatas)
		{
			reqLootData.currAmount = PlayerPrefs.GetInt(this.key + reqLootData.key);
			reqLootData.currAmountForCheck = reqLootData.currAmount;
			reqLootData.complete = reqLootData.currAmount >= reqLootData.reqAmount;
		}
		// TrueForAll returns true for an empty array, so an area with no requirements counts as
		// complete on load. Setting isComplete here also stops CheckForRoomOpen from firing
		// onComplete again for an area saved as complete.
		this.isComplete = Array.TrueForAll(this.reqLootDatas, (ReqLootData reqLootData) => reqLootData.complete);
		if (this.isComplete && this.hideOnComplete)
		{
			this.Hide();
		}
	}

	public void SaveData(ReqLootData reqLootData)
	{
		PlayerPrefs.SetInt(this.key + reqLootData.key, reqLootData.currAmount);
	}

	public void SetKey(string key)
	{
		this.key = key;
	}

	private void UpdateLootVisual()
	{
		this.reqLootVisual.SetData(this.reqLootDatas);
	}

	public void AddLoot(LootData.LootType lootType, int amount)
	{
		// Matches the first requirement of this loot type. If two requirements share a type, only
		// the first one ever grows.
		ReqLootData reqLootData = Array.Find(this.reqLootDatas, (ReqLootData data) => data.lootType == lootType);
		reqLootData.currAmount += amount;
		// Continuing the example: 7 saved plus AddLoot of 3 gives 10 >= 10, so the requirement
		// completes and CheckForRoomOpen may then complete the area.
		reqLootData.complete = reqLootData.currAmount >= reqLootData.reqAmount;
		this.SaveData(reqLootData);
		this.reqLootVisual.UpdateReqLootVisual(reqLootData);
		this.PlayPulseAnim();
		this.CheckForRoomOpen();
	}

	public void CheckForRoomOpen()
	{
		if (!this.isComplete && Array.TrueForAll(this.reqLootDatas, (ReqLootData reqLootData) => reqLootData.complete))
		{
			this.Complete();
		}
	}

	public void Complete()
	{
		this.isComplete = true;
		this.onComplete.Invoke();
		base.StartCoroutine(this.RoomOpenRoutine());
	}

	private IEnumerator RoomOpenRoutine()
	{
		// Waits one frame after onComplete runs before touching rooms.
		yield return null;
		foreach (Room room in RoomsController.instance.rooms.roomsArray)
		{
			foreach (Room.OpenerData openerData in room.openerDatas)
			{
				if (openerData.lootDropArea == this)
				{
					// Stores an opened flag named after the opener object, then opens the room and
					// drops its sorted objects.
					PlayerPrefsManager.SetInt(openerData.openerObject.name, 1);
					room.OpenRoom();
					RoomDropController.instance.DropRoom(room.sortedObjectsToDrop, room);
				}
			}
		}
		// hideOnComplete takes priority; resetOnComplete applies only when the area stays visible.
		if (this.hideOnComplete)
		{
			this.Hide();
		}
		else if (this.resetOnComplete)
		{
			this.ResetDatas();
		}
	}

	public void Hide()
	{
		this.SetActive(false);
	}

	public void SetActive(bool value)
	{
		base.gameObject.SetActive(value);
	}

	/// <summary>
	/// Zeroes and saves every requirement, so the area can be filled and completed again.
	/// </summary>
	public void ResetDatas()
	{
		foreach (ReqLootData reqLootData in this.reqLootDatas)
		{
			reqLootData.currAmount = 0;
			reqLootData.currAmountForCheck = 0;
			reqLootData.complete = false;
			this.SaveData(reqLootData);
		}
		this.isComplete = false;
		this.UpdateLootVisual();
	}

	public void PlayPulseAnim()
	{
		this.anims.Play("Pulse");
	}

	public void OnEnter()
	{
		this.anims.SetBool("Entered", true);
	}

	public void OnExit()
	{
		this.anims.SetBool("Entered", false);
	}
}
