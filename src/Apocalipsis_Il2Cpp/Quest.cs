using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UltEvents;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.Events;

// Token: 0x020000CD RID: 205
public partial class Quest : MonoBehaviour
{
	// Token: 0x0600043A RID: 1082 RVA: 0x000189F0 File Offset: 0x00016BF0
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

	// Token: 0x0600043B RID: 1083 RVA: 0x00018A18 File Offset: 0x00016C18
	private IEnumerator InitRoutine()
	{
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

	// Token: 0x0600043C RID: 1084 RVA: 0x00018A34 File Offset: 0x00016C34
	private void LoadQuestOpen()
	{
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

	// Token: 0x0600043D RID: 1085 RVA: 0x00018A74 File Offset: 0x00016C74
	private void CheckReqQuests()
	{
		bool flag = true;
		foreach (Quest quest in this.reqQuests)
		{
			if (!quest.inited)
			{
				Debug.Log("COROUTINE");
				base.StartCoroutine(this.CheckReqQuestsRoutine());
				flag = false;
				break;
			}
		}
		if (flag)
		{
			this.LoadQuestOpen();
		}
	}

	// Token: 0x0600043E RID: 1086 RVA: 0x00018AD0 File Offset: 0x00016CD0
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

	// Token: 0x0600043F RID: 1087 RVA: 0x00018AE4 File Offset: 0x00016CE4
	private void OnReqQuestComplete()
	{
		if (!this.isComplete && !this.inited && IEnumerableExtensions.AllTrue<Quest>(this.reqQuests, (Quest x) => x.isComplete))
		{
			this.InitComplete();
		}
	}

	// Token: 0x06000441 RID: 1089 RVA: 0x00018C00 File Offset: 0x00016E00
	public void OnComplete()
	{
		PlayerPrefsManager.SetInt(this.key, 1);
		if (this.onCompleteAction.GetPersistentEventCount() > 0)
		{
			this.InitComplete();
		}
		this.isComplete = true;
		this.onComplete.Invoke();
	}

	// Token: 0x06000443 RID: 1091 RVA: 0x00018C2C File Offset: 0x00016E2C
	private void SetComplete()
	{
		this.isComplete = true;
	}

	// Token: 0x040004A2 RID: 1186
	public string key;

	// Token: 0x040004A3 RID: 1187
	[Space(15f)]
	[Header("InitSettings")]
	public float initDelay;

	// Token: 0x040004A4 RID: 1188
	[Space(15f)]
	[Header("ReqQuests")]
	public Quest[] reqQuests;

	// Token: 0x040004A5 RID: 1189
	[Header("NotCompleteSettings")]
	[Space(15f)]
	public UnityEvent onNotCompleteOnStart;

	// Token: 0x040004A6 RID: 1190
	[Space(15f)]
	[Header("CompleteSettings")]
	public UnityEvent<Action> onCompleteAction;

	// Token: 0x040004A7 RID: 1191
	public UnityEvent onComplete;

	// Token: 0x040004A8 RID: 1192
	public UnityEvent onCompleteOnStart;

	// Token: 0x040004A9 RID: 1193
	[Space(15f)]
	[Header("EditorTools")]
	public bool testCompleteActions;

	// Token: 0x040004AA RID: 1194
	[Space(15f)]
	[Header("Debug")]
	public bool inited;

	// Token: 0x040004AB RID: 1195
	public bool isComplete;
}
