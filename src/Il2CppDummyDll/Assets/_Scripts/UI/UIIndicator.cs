using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIIndicator : MonoBehaviour
{
    public UIIndicatorsController.IndicatorType indicatorType;
    [Header("Debug")]
    [Space(15)]
    public Transform targetTransform;
    private RectTransform rectTransform;
    private CanvasGroup canvasGroup;
    private Vector3 screenPoint;
    private bool outOfDist;
    private float dot;
    private float aspect;

    private void Start()
    {
        
    }
    private void Update()
    {
        UpdatePos();
        UpdateRot();
    }
    private void UpdatePos()
    {

    }
    private void UpdateRot()
    {
        
    }
    private void UpdateFade()
    {
        
    }
    private void SetPropertyValue(float value)
    {
        
    }
    public void SetActive(bool state)
    {
        
    }
}
