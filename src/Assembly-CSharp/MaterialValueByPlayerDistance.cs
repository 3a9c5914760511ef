/*
 * Drives a material float from this object's distance to a target transform: farther away moves
 * the value toward valueRange.Min, and closer moves it toward Max.
 */
using UnityEngine;

public class MaterialValueByPlayerDistance : MonoBehaviour
{
	public Transform myTargetTransform;

	public MinMaxSlider distanceRange;

	public MinMaxSlider valueRange;

	public string propertyName;

	private Material material;

	private bool outOfDist;

	private void Start()
	{
		this.SetMaterial();
	}

	private void OnEnable()
	{
		this.outOfDist = false;
	}

	private void Update()
	{
		this.UpdateProperty();
	}

	private void SetMaterial()
	{
		// Uses .material, which gives this renderer its own copy.
		this.material = base.GetComponent<Renderer>().material;
	}

	private void UpdateProperty()
	{
		float distance = Vector3.Distance(base.transform.position, this.myTargetTransform.position);
		// At or beyond the maximum distance, the minimum value is written only once. OnEnable
		// clears that latch, so the value is written again after re-enabling.
		if (distance >= this.distanceRange.Max)
		{
			if (!this.outOfDist)
			{
				this.outOfDist = true;
				this.SetPropertyValue(this.valueRange.Min);
			}
			return;
		}
		this.outOfDist = false;
		// Distances below distanceRange.Min are raised to Min. The output range is passed
		// reversed, so that distance maps to valueRange.Max.
		this.SetPropertyValue(MathHelper.Remap(Mathf.Max(distance, this.distanceRange.Min), this.distanceRange.Min, this.distanceRange.Max, this.valueRange.Max, this.valueRange.Min));
	}

	private void SetPropertyValue(float value)
	{
		this.material.SetFloat(this.propertyName, value);
	}
}
