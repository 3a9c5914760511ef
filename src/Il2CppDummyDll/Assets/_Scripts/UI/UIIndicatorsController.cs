/*
 * Static instance that clones child UIIndicator templates into indicators for each target. It also
 * holds the camera, the fade settings and the edge distances that those indicators read every
 * frame. Awake sets the instance early. Start sets xDist and yDist to half the canvas size minus
 * indicatorDistFromCenter, then collects all child indicators, including inactive ones, and hides
 * them as templates.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIIndicatorsController : MonoBehaviour
{
    public static UIIndicatorsController instance;
    public float indicatorDistFromCenter;
    public MinMaxSlider fadeDistanceRange;
    public UIIndicator[] indicators;
    public RectTransform canvasRect;
    public AnimationCurve distCurve;
    [Header("Debug")]
    [Space(15)]
    public float xDist;
    public float yDist;
    public Vector2 canvasHalfSize;
    public Camera cam;

    public enum IndicatorType
    {
        Chest,
        WeaponUpgrade,   
        HatsUpgrade
    }

    private void Awake()
    {
        instance = this;
    }
    private void Start()
    {
        cam = Camera.main;
        canvasHalfSize = canvasRect.sizeDelta * 0.5f;
        xDist = canvasHalfSize.x - indicatorDistFromCenter;
        yDist = canvasHalfSize.y - indicatorDistFromCenter;
        WriteIndicators();
    }
    private UIIndicator GetIndicatorByType(IndicatorType indicatorType)
    {
        // Returns the first template of the given type, or null when none matches.
        return System.Array.Find(indicators, indicator => indicator.indicatorType == indicatorType);
    }
    public UIIndicator CreateNewIndicator(IndicatorType indicatorType, Transform targetTransform)
    {
        UIIndicator source = GetIndicatorByType(indicatorType);
        // The clone shares the template's parent, so it lives in the same canvas space. It is
        // shown explicitly because its template is hidden.
        UIIndicator indicator = Instantiate(source, source.transform.parent);
        indicator.targetTransform = targetTransform;
        indicator.SetActive(true);
        return indicator;
    }
    public GameObject InstantiateEnemySpIndicator(Transform targetTransform)
    {
        return CreateNewIndicator(IndicatorType.Chest, targetTransform).gameObject;
    }
    private void WriteIndicators()
    {
        indicators = GetComponentsInChildren<UIIndicator>(true);
        foreach (UIIndicator indicator in indicators) indicator.SetActive(false);
    }
}
