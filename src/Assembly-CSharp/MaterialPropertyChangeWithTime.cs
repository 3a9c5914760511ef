/*
 * Animates float properties on this object's material over time along curves, then fires
 * onComplete. Each start stops any running animation, makes the renderer's material a private copy
 * the first time, and runs one coroutine. The coroutine updates every property each frame until
 * the longest duration has passed.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class MaterialPropertyChangeWithTime : MonoBehaviour
{
	[Serializable]
	public struct MaterialPropertyFloatData
	{
		public string name;

		public float startValue;

		public float endValue;

		public float time;

		public AnimationCurve curve;
	}

	public MaterialPropertyFloatData[] materialPropertyFloatDatas;

	[Header("Events")]
	[Space(15f)]
	public UnityEvent onComplete;

	private bool updatedMaterial;

	public void BeginPropertiesChange()
	{
		this.StopAll();
		this.UpdateMaterial();
		base.StartCoroutine(this.FloatPropertyChangeRoutine(this.materialPropertyFloatDatas));
	}

	private void UpdateMaterial()
	{
		if (!this.updatedMaterial)
		{
			Renderer renderer = base.GetComponent<Renderer>();
			// Copies the shared material once, so later SetFloat calls leave other renderers that
			// use the original material unchanged.
			renderer.sharedMaterial = new Material(renderer.sharedMaterial);
			this.updatedMaterial = true;
		}
	}

	public void BeginWithCustomSettings(MaterialPropertyFloatData materialPropertyFloatData)
	{
		this.StopAll();
		this.UpdateMaterial();
		base.StartCoroutine(this.FloatPropertyChangeRoutine(new MaterialPropertyFloatData[] { materialPropertyFloatData }));
	}

	public void StopAll()
	{
		base.StopAllCoroutines();
	}

	private IEnumerator FloatPropertyChangeRoutine(MaterialPropertyFloatData[] materialPropertyFloatDatas)
	{
		Material material = base.GetComponent<Renderer>().sharedMaterial;
		float maxTime = 0f;
		foreach (MaterialPropertyFloatData data in materialPropertyFloatDatas)
		{
			// The loop lasts as long as the longest entry. Example: times 1 and 2 keep the first
			// property at its end value from t >= 1 until t reaches 2.
			maxTime = Mathf.Max(maxTime, data.time);
		}
		for (float t = 0f; ; t += Time.deltaTime)
		{
			foreach (MaterialPropertyFloatData data in materialPropertyFloatDatas)
			{
				// A time of 0 or less jumps straight to progress 1. LerpUnclamped lets curve
				// values outside 0..1 overshoot the start and end values.
				float progress = (data.time > 0f) ? Mathf.Clamp01(t / data.time) : 1f;
				material.SetFloat(data.name, Mathf.LerpUnclamped(data.startValue, data.endValue, data.curve.Evaluate(progress)));
			}
			// Checking after writing means the final frame always applies progress 1. onComplete
			// does not fire if StopAll interrupts the routine.
			if (t >= maxTime)
			{
				break;
			}
			yield return null;
		}
		this.onComplete.Invoke();
	}
}
