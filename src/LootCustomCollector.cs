/*
 * Flies every listed loot to a collect point along one shared curve. When the last callback
 * arrives, it raises onCollect.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class LootCustomCollector : MonoBehaviour
{
	[UnityEngine.Header("CollectSettings")]
	public BezierCurve bezierCurve;

	public float time;

	public bool disableOnComplete;

	public bool randomRot;

	public UnityEvent onCollect;

	private bool collected;

	public List<Loot> loots;

	public bool isCollecting;

	public int lootCount => this.loots.Count;

	public void PlayerCollect(Transform collectTransform)
	{
		this.isCollecting = true;
		// The endpoints are set once, from the current positions, for all loots.
		this.bezierCurve.startPoint = base.transform.position;
		this.bezierCurve.targetPoint = collectTransform.position;
		foreach (Loot loot in this.loots)
		{
			loot.DropWithCustomCurve(this.bezierCurve, this.time, false, false, this.disableOnComplete, this.randomRot, this.OnLootCollected);
		}
	}

	private void OnLootCollected(LootData.LootType lootType, int amount)
	{
		// Each callback removes one entry from the front, so the list empties after one callback
		// per loot.
		this.loots.RemoveAt(0);
		if (this.loots.Count == 0)
		{
			this.isCollecting = false;
			this.collected = true;
			this.onCollect.Invoke();
		}
	}
}
