/*
 * Moves this object along a Bezier curve over time seconds and can turn it to face its direction
 * of travel. After the loop it snaps to the curve's end, so a time of 0 or less jumps straight to
 * Evaluate(1).
 */
using System.Collections;
using UnityEngine;

public class MoveByBazier : MonoBehaviour
{
	public float time;

	public BezierCurve bezierCurve;

	[Header("Look")]
	[Space(15f)]
	public bool lookAtDirection;

	public Vector3 lookDir;

	[Header("EditorTools")]
	[Space(15f)]
	public bool check;

	public void BeginMovement()
	{
		base.StartCoroutine(this.MoveByBezierRoutine());
	}

	private IEnumerator MoveByBezierRoutine()
	{
		for (float t = 0f; t < this.time; t += Time.deltaTime)
		{
			Vector3 position = base.transform.position;
			base.transform.position = this.bezierCurve.Evaluate(t / this.time);
			this.Look(base.transform.position, position);
			yield return null;
		}
		base.transform.position = this.bezierCurve.Evaluate(1f);
	}

	private void Look(Vector3 currPos, Vector3 lastPos)
	{
		// Skipped when the object did not move, because a zero vector gives no direction. lookDir
		// is then applied as an Euler offset after facing the movement.
		if (this.lookAtDirection && currPos != lastPos)
		{
			base.transform.rotation = Quaternion.LookRotation(currPos - lastPos) * Quaternion.Euler(this.lookDir);
		}
	}
}
