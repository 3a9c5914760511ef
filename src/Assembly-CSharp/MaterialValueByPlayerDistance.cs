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
	}

	private void OnEnable()
	{
	}

	private void Update()
	{
	}

	private void SetMaterial()
	{
	}

	private void UpdateProperty()
	{
	}

	private void SetPropertyValue(float value)
	{
	}
}
