/*
 * Rotates a door toward an open or closed local rotation over several frames and counts open
 * requests, so the door only swings shut once every OpenDoor call has been matched by a CloseDoor
 * call. A new request stops any running swing before starting its own.
 */
using System.Collections;
using UnityEngine;

public class RoomDoor : MonoBehaviour
{
	private void Start()
	{
		this.SetRotationsOnStart();
	}

	private void SetRotationsOnStart()
	{
		// The closed rotation is whatever the door has at Start; the open one comes from
		// openRotAngles.
		this.closedRot = base.gameObject.transform.localRotation;
		this.openRot.eulerAngles = this.openRotAngles;
	}

	public void OpenDoor()
	{
		this.openCount++;
		base.StopAllCoroutines();
		base.StartCoroutine(this.DoorRoutine(this.openRot));
	}

	public void CloseDoor()
	{
		// With two opens and one close the count is 1 and the door stays open; the clamp keeps
		// extra closes from taking the count below zero.
		this.openCount = Mathf.Clamp(this.openCount - 1, 0, int.MaxValue);
		if (this.openCount == 0)
		{
			base.StopAllCoroutines();
			base.StartCoroutine(this.DoorRoutine(this.closedRot));
		}
	}

	private IEnumerator DoorRoutine(Quaternion targetRotation)
	{
		for (;;)
		{
			// Each frame moves rotSpeed times deltaTime of the remaining angle, so the swing slows
			// as it nears the target and stops once the Euler angles differ by less than 0.001.
			base.transform.localRotation = Quaternion.Slerp(base.transform.localRotation, targetRotation, this.rotSpeed * Time.deltaTime);
			if (Vector3.Distance(base.transform.localRotation.eulerAngles, targetRotation.eulerAngles) < 0.001f)
			{
				break;
			}
			yield return null;
		}
		yield break;
	}

	public Vector3 openRotAngles;

	public float rotSpeed;

	private Quaternion closedRot;

	private Quaternion openRot;

	private int openCount;
}
