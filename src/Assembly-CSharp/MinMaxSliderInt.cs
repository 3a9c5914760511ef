using System;
using UnityEngine;

[Serializable]
public class MinMaxSliderInt
{
	public int minVal;

	public int maxVal;

	public int getRandomValue()
	{
		return default(int);
	}
}
