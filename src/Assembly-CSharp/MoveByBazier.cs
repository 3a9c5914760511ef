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
	}

	private IEnumerator MoveByBezierRoutine()
	{
		return default(IEnumerator);
	}

	private void Look(Vector3 currPos, Vector3 lastPos)
	{
	}
}
