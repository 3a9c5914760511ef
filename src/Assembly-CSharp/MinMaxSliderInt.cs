/*
 * Holds an int range. The +1 makes maxVal reachable, so 1..3 yields 1, 2 or 3.
 */
using System;
using UnityEngine;

[Serializable]
public class MinMaxSliderInt
{
	public int minVal;

	public int maxVal;

	public int getRandomValue()
	{
		return UnityEngine.Random.Range(this.minVal, this.maxVal + 1);
	}
}
