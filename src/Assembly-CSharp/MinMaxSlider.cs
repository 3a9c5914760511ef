using System;
using UnityEngine;

[Serializable]
public class MinMaxSlider
{
	public float minVal;

	public float maxVal;

	public float getRandomValueFromCurve(AnimationCurve curve)
	{
		return 0f;
	}

	public float getRandomValue()
	{
		return 0f;
	}
}
