/*
 * Extension helpers for transforms, game objects and colliders: listing active children,
 * activating a hierarchy through a filter, merging collider bounds, and DOTween tweens that
 * shrink, spin or fly an object. The fly overloads all feed one private routine, which reads the
 * target on every tween update and then reports the Loot component's type and amount.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public static class ListExtensions
{
	public static List<Transform> GetActiveChildren(this Transform parent)
	{
		List<Transform> children = new List<Transform>();
		// Only activeSelf is checked, so an active child under an inactive parent still counts.
		for (int i = 0; i < parent.childCount; i++)
		{
			if (parent.GetChild(i).gameObject.activeSelf)
			{
				children.Add(parent.GetChild(i));
			}
		}
		return children;
	}

	public static void SetActiveDowntoOneRecursively(this GameObject gameObject, Predicate<GameObject> predicate)
	{
		// The object is always activated, but recursion reaches only children the predicate
		// accepts; rejected subtrees keep their state.
		gameObject.SetActive(true);
		for (int i = 0; i < gameObject.transform.childCount; i++)
		{
			GameObject child = gameObject.transform.GetChild(i).gameObject;
			if (predicate(child))
			{
				child.SetActiveDowntoOneRecursively(predicate);
			}
		}
	}

	public static void RemoveFewObjects(this Transform parent, List<Transform> objects, int count, bool customList)
	{
		if (customList)
		{
			// The clamp lets a count of 5 on a 3-item list remove all 3 without a range error.
			int few = Mathf.Min(count, objects.Count);
			objects.RemoveRange(objects.Count - few, few);
		}
	}

	public static Collider[] GetChildColliders(this GameObject gameObject)
	{
		return gameObject.GetComponentsInChildren<Collider>(true);
	}

	public static Bounds GetBounds(this Collider[] colliders)
	{
		// An empty array returns the default zero-size box at the origin; otherwise the first
		// collider seeds the box so the origin is not pulled in.
		Bounds bounds = new Bounds();
		for (int i = 0; i < colliders.Length; i++)
		{
			Bounds colliderBounds = colliders[i].GetShapeBounds();
			if (i == 0)
			{
				bounds = colliderBounds;
			}
			else
			{
				bounds.Encapsulate(colliderBounds);
			}
		}
		return bounds;
	}

	// The world box from the collider's shape, also when it is disabled or inactive (its bounds are empty then)
	private static Bounds GetShapeBounds(this Collider collider)
	{
		BoxCollider box = collider as BoxCollider;
		if (box == null)
		{
			return collider.bounds;
		}
		// Bits 0, 1 and 2 of i pick the x, y and z sign, so i = 5 gives corner (0.5, -0.5, 0.5)
		// times size; transforming each corner keeps the rotation and scale.
		Bounds bounds = new Bounds(box.transform.TransformPoint(box.center), Vector3.zero);
		for (int i = 0; i < 8; i++)
		{
			Vector3 corner = new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, (i & 4) == 0 ? -0.5f : 0.5f);
			bounds.Encapsulate(box.transform.TransformPoint(box.center + Vector3.Scale(box.size, corner)));
		}
		return bounds;
	}

	public static void FakeObjectSetRadius(this Transform transform, float radius)
	{
		foreach (SphereCollider sphereCollider in transform.GetComponentsInChildren<SphereCollider>(true))
		{
			sphereCollider.radius = radius;
		}
	}

	public static void FakeObjectDescale(this Transform transform, float time, bool destroyOnComplete, bool disableOnComplete, Action onComplete)
	{
		DOTween.To(() => transform.localScale, (Vector3 scale) => transform.localScale = scale, Vector3.zero, time).onComplete += () =>
		{
			// Disabling runs before destroying, and the callback runs last.
			if (disableOnComplete) transform.gameObject.SetActive(false);
			if (destroyOnComplete) UnityEngine.Object.Destroy(transform.gameObject);
			onComplete?.Invoke();
		};
	}

	public static void FakeObjectFlyRotate(this Transform transform, float time, Vector3 axis, int angle, int loops)
	{
		// Each update applies an absolute angle on top of the captured rotation, so angle 90 with
		// 4 loops turns 360 degrees.
		Quaternion rotation = transform.rotation;
		DOTween.To(() => Vector3.zero, (Vector3 value) => transform.rotation = Quaternion.AngleAxis(value.x, axis) * rotation, new Vector3(angle * loops, 0f, 0f), time);
	}

	public static void FakeObjectFlyBezier(this Transform transform, BezierCurve curve, float time, Transform target, Action onComplete, Action<LootData.LootType, int> onCollect)
	{
		transform.FakeObjectFlyBezier(curve, time, () => target.position, onComplete, onCollect);
	}

	public static void FakeObjectFlyBezier(this Transform transform, BezierCurve curve, float time, Vector3 target, Action onComplete, Action<LootData.LootType, int> onCollect)
	{
		transform.FakeObjectFlyBezier(curve, time, () => target, onComplete, onCollect);
	}

	private static void FakeObjectFlyBezier(this Transform transform, BezierCurve curve, float time, Func<Vector3> target, Action onComplete, Action<LootData.LootType, int> onCollect)
	{
		Vector3 start = transform.position;
		// Only x is used, tweened from 0 to 1 as the curve parameter; the endpoints are rewritten
		// on the shared curve on every update.
		DOTween.To(() => Vector3.zero, (Vector3 value) =>
		{
			curve.startPoint = start;
			curve.targetPoint = target();
			transform.position = curve.Evaluate(value.x);
		}, Vector3.right, time).onComplete += () =>
		{
			onComplete?.Invoke();
			Loot loot = transform.GetComponent<Loot>();
			onCollect?.Invoke(loot.lootType, loot.amount);
		};
	}
}
