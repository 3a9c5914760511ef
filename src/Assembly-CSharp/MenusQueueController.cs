/*
 * Shows queued menu objects one at a time. A coroutine activates the next menu once the previous
 * one is inactive or destroyed, taking at most one menu per frame.
 */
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
		MenusQueueController.instance = this;
		this.queue = new Queue<GameObject>();
	}

	private void Start()
	{
		base.StartCoroutine(this.QueueRoutine());
	}

	private IEnumerator QueueRoutine()
	{
		for (;;)
		{
			if ((this.lastMenu == null || !this.lastMenu.activeSelf) && this.queue.Count > 0)
			{
				this.lastMenu = this.queue.Dequeue();
				this.lastMenu.SetActive(true);
			}
			yield return null;
		}
	}

	public void AddMenu(GameObject obj)
	{
		this.queue.Enqueue(obj);
	}
}
