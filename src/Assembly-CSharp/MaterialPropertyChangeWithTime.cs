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
	}

	private void UpdateMaterial()
	{
	}

	public void BeginWithCustomSettings(MaterialPropertyFloatData materialPropertyFloatData)
	{
	}

	public void StopAll()
	{
	}

	private IEnumerator FloatPropertyChangeRoutine(MaterialPropertyFloatData[] materialPropertyFloatDatas)
	{
		return default(IEnumerator);
	}
}
