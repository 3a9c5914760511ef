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
        
    }
    private UIIndicator GetIndicatorByType(IndicatorType indicatorType)
    {
        return default;
    }
    public UIIndicator CreateNewIndicator(IndicatorType indicatorType, Transform targetTransform)
    {
        return default;
    }
    private void WriteIndicators()
    {
        
    }
}
