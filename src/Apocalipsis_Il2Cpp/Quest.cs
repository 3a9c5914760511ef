/*
 * Decides at startup whether the quest counts as complete by reading a flag saved under key and
 * firing onCompleteOnStart or onNotCompleteOnStart. Before doing so it waits until every quest in
 * reqQuests reports inited, polling once per frame in a coroutine if any is not ready. OnComplete
 * saves the flag, raises onComplete, and calls InitComplete only when onCompleteAction has
 * persistent listeners.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UltEvents;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.Events;

public partial class Quest : MonoBehaviour
{
	public void Init()
	{
		if (this.reqQuests.Length != 0)
		{
			this.CheckReqQuests();
		}
		else
		{
			this.LoadQuestOpen();
		}
	}

	private IEnumerator InitRoutine()
	{
		// Waits until RoomsController has a current room, then one more frame, before choosing the
		// load path as Init does.
		while (RoomsController.instance.currentRoom == null)
		{
			yield return null;
		}
		yield return null;
		if (this.reqQuests.Length != 0)
		{
			this.CheckReqQuests();
		}
		else
		{
			this.LoadQuestOpen();
		}
		yield break;
	}

	private void LoadQuestOpen()
	{
		// Only a stored value of 1 means complete; 0, the default for a missing key, or any other
		// value takes the not-complete branch.
		if (PlayerPrefsManager.GetInt(this.key, 0) == 1)
		{
			this.isComplete = true;
			this.onCompleteOnStart.Invoke();
		}
		else
		{
			this.onNotCompleteOnStart.Invoke();
		}
		this.InitComplete();
	}

	private void CheckReqQuests()
	{
		bool reqQuestsInited = true;
		// At the first required quest that is not inited, polling starts and the scan stops, so
		// LoadQuestOpen runs once from the coroutine rather than here.
		foreach (Quest quest in this.reqQuests)
		{
			if (!quest.inited)
			{
				Debug.Log("COROUTINE");
				base.StartCoroutine(this.CheckReqQuestsRoutine());
				reqQuestsInited = false;
				break;
			}
		}
		if (reqQuestsInited)
		{
			this.LoadQuestOpen();
		}
	}

	private IEnumerator CheckReqQuestsRoutine()
	{
		bool areReqQuestsInited = false;
		Debug.Log(this.key + " " + areReqQuestsInited.ToString(), this);
		while (this.reqQuests.Any((Quest x) => !x.inited))
		{
			yield return null;
		}
		areReqQuestsInited = true;
		Debug.Log(base.gameObject.name + " " + areReqQuestsInited.ToString(), this);
		this.LoadQuestOpen();
		yield break;
	}

	private void OnReqQuestComplete()
	{
		// InitComplete runs only while this quest is neither complete nor inited and the AllTrue
		// check over reqQuests with isComplete passes.
		if (!this.isComplete && !this.inited && IEnumerableExtensions.AllTrue<Quest>(this.reqQuests, (Quest x) => x.isComplete))
		{
			this.InitComplete();
		}
	}

	public void OnComplete()
	{
		// The flag is saved before any event fires.
		PlayerPrefsManager.SetInt(this.key, 1);
		if (this.onCompleteAction.GetPersistentEventCount() > 0)
		{
			this.InitComplete();
		}
		this.isComplete = true;
		this.onComplete.Invoke();
	}

	private void SetComplete()
	{
		this.isComplete = true;
	}

	public string key;

	[Space(15f)]
	[Header("InitSettings")]
	public float initDelay;

	[Space(15f)]
	[Header("ReqQuests")]
	public Quest[] reqQuests;

	[Header("NotCompleteSettings")]
	[Space(15f)]
	public UnityEvent onNotCompleteOnStart;

	[Space(15f)]
	[Header("CompleteSettings")]
	public UnityEvent<Action> onCompleteAction;

	public UnityEvent onComplete;

	public UnityEvent onCompleteOnStart;

	[Space(15f)]
	[Header("EditorTools")]
	public bool testCompleteActions;

	[Space(15f)]
	[Header("Debug")]
	public bool inited;

	public bool isComplete;
}
