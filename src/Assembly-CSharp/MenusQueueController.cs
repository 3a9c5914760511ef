using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenusQueueController : MonoBehaviour
{
	public static MenusQueueController instance;

	private Queue<GameObject> queue;

	private GameObject lastMenu;

	private void Awake()
	{
	}

	private void Start()
	{
	}

	private IEnumerator QueueRoutine()
	{
		return default(IEnumerator);
	}

	public void AddMenu(GameObject obj)
	{
	}
}
