/*
 * Each frame sets a canvas group's alpha from the distance between this object and a target.
 * Beyond distanceRange.Max the alpha is valueRange.Min, within distanceRange.Min it is
 * valueRange.Max, and in between it is remapped from the distance.
 */
using UnityEngine;

public class CanvasGroupHideByDistance : MonoBehaviour
{
    public CanvasGroup canvasGroup;
    public Transform myTargetTransform;
    public MinMaxSlider distanceRange;
    public MinMaxSlider valueRange;

    bool outOfDist;

    void Update()
    {
        UpdateProperty();
    }

    void UpdateProperty()
    {
        if (!VectorFunctions.IsWithinDistance(transform.position, myTargetTransform.position, distanceRange.Max))
        {
            SetPropertyValue(valueRange.Min);
        }
        else if (VectorFunctions.IsWithinDistance(transform.position, myTargetTransform.position, distanceRange.Max) &&
                !VectorFunctions.IsWithinDistance(transform.position, myTargetTransform.position, distanceRange.Min))
        {
            // The output bounds are passed as Max then Min, the reverse order of the distance
            // bounds, so this branch meets the Max result at the inner edge and the Min result at
            // the outer edge.
            SetPropertyValue(VectorFunctions.Remap(Vector3.Distance(transform.position, myTargetTransform.position), distanceRange.Min, distanceRange.Max, valueRange.Max, valueRange.Min));
        }
        else
        {
            SetPropertyValue(valueRange.Max);
        }
    }

    void SetPropertyValue(float value)
    {
        canvasGroup.alpha = value;
    }
}
