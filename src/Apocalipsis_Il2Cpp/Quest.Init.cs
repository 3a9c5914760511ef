/*
 * Start runs InitRoutine as a coroutine; InitComplete marks the quest inited.
 */
using UnityEngine;

public partial class Quest : MonoBehaviour
{
	private void Start()
	{
		base.StartCoroutine(this.InitRoutine());
	}

	private void InitComplete()
	{
		this.inited = true;
	}
}
