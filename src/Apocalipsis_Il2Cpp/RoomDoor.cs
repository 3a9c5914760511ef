using System.Collections;
using UnityEngine;

// Token: 0x020000D5 RID: 213
public class RoomDoor : MonoBehaviour
{
	// Token: 0x0600045E RID: 1118 RVA: 0x0001AC9C File Offset: 0x00018E9C
	private void Start()
	{
		this.SetRotationsOnStart();
	}

	// Token: 0x0600045F RID: 1119 RVA: 0x0001A48C File Offset: 0x0001868C
	private void SetRotationsOnStart()
	{
		this.closedRot = base.gameObject.transform.localRotation;
		this.openRot.eulerAngles = this.openRotAngles;
	}

	// Token: 0x06000460 RID: 1120 RVA: 0x0001ADAC File Offset: 0x00018FAC
	public void OpenDoor()
	{
		int num = this.openCount;
		this.openCount = num + 1;
		base.StopAllCoroutines();
		base.StartCoroutine(this.DoorRoutine(this.openRot));
	}

	// Token: 0x06000461 RID: 1121 RVA: 0x0001AE6C File Offset: 0x0001906C
	public void CloseDoor()
	{
		this.openCount = Mathf.Clamp(this.openCount - 1, 0, int.MaxValue);
		if (this.openCount == 0)
		{
			base.StopAllCoroutines();
			base.StartCoroutine(this.DoorRoutine(this.closedRot));
		}
	}

	// Token: 0x06000462 RID: 1122 RVA: 0x0001AEBC File Offset: 0x000190BC
	private IEnumerator DoorRoutine(Quaternion targetRotation)
	{
		for (;;)
		{
			base.transform.localRotation = Quaternion.Slerp(base.transform.localRotation, targetRotation, this.rotSpeed * Time.deltaTime);
			if (Vector3.Distance(base.transform.localRotation.eulerAngles, targetRotation.eulerAngles) < 0.001f)
			{
				break;
			}
			yield return null;
		}
		yield break;
	}

	// Token: 0x040004BE RID: 1214
	public Vector3 openRotAngles;

	// Token: 0x040004BF RID: 1215
	public float rotSpeed;

	// Token: 0x040004C0 RID: 1216
	private Quaternion closedRot;

	// Token: 0x040004C1 RID: 1217
	private Quaternion openRot;

	// Token: 0x040004C2 RID: 1218
	private int openCount;
}
