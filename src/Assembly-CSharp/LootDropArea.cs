using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class LootDropArea : MonoBehaviour
{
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
	}

	private void Start()
	{
	}

	public void CustomInit()
	{
	}

	private void LoadData()
	{
	}

	public void SaveData(ReqLootData reqLootData)
	{
	}

	public void SetKey(string key)
	{
	}

	private void UpdateLootVisual()
	{
	}

	public void AddLoot(LootData.LootType lootType, int amount)
	{
	}

	public void CheckForRoomOpen()
	{
	}

	public void Complete()
	{
	}

	private IEnumerator RoomOpenRoutine()
	{
		return default(IEnumerator);
	}

	public void Hide()
	{
	}

	public void SetActive(bool value)
	{
	}

	public void ResetDatas()
	{
	}

	public void PlayPulseAnim()
	{
	}

	public void OnEnter()
	{
	}

	public void OnExit()
	{
	}
}
