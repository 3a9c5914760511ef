/*
 * Holds a float range and draws random values from it. The curve variant maps a uniform random
 * number through the curve before interpolating from minVal to maxVal.
 */
using System;
using UnityEngine;

[Serializable]
public class MinMaxSlider
{
	public float minVal;

	public float maxVal;

	public float Min => this.minVal;

	public float Max => this.maxVal;

	public float getRandomValueFromCurve(AnimationCurve curve)
	{
		return Mathf.Lerp(this.minVal, this.maxVal, curve.Evaluate(UnityEngine.Random.value));
	}

	public float getRandomValue()
	{
		return UnityEngine.Random.Range(this.minVal, this.maxVal);
	}
}
