/*
 * Keeps an indicator on the border of the rectangle set by the controller's xDist and yDist,
 * points it from the screen centre toward its target, and fades it by camera distance. Each frame
 * it updates position, then rotation taken from that position, then alpha.
 */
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
        rectTransform = GetComponent<RectTransform>();
        canvasGroup = GetComponent<CanvasGroup>();
    }
    private void Update()
    {
        UpdatePos();
        UpdateRot();
        UpdateFade();
    }
    private void UpdatePos()
    {
        UIIndicatorsController controller = UIIndicatorsController.instance;
        screenPoint = controller.cam.WorldToScreenPoint(targetTransform.position);
        Vector2 fromCenter = new Vector2(screenPoint.x / Screen.width - 0.5f, screenPoint.y / Screen.height - 0.5f);
        // A target behind the camera projects mirrored, so the offset is flipped to point the
        // indicator toward the target's side.
        if (screenPoint.z < 0f) fromCenter = -fromCenter;
        aspect = controller.xDist / controller.yDist;
        Vector2 dir = fromCenter.normalized;
        // Dividing by the larger component, with x scaled by aspect, puts the point on the border:
        // with xDist 400, yDist 200 and dir (1,0), dot is 0.5 and x becomes 400.
        dot = Mathf.Max(Mathf.Abs(dir.x) / aspect, Mathf.Abs(dir.y));
        rectTransform.anchoredPosition = new Vector2(dir.x * controller.yDist / dot, dir.y * controller.yDist / dot);
    }
    private void UpdateRot()
    {
        Vector2 pos = rectTransform.anchoredPosition;
        // The -90 turns atan2's angle, measured from +x, into one measured from +y, so the
        // indicator's up axis faces outward.
        rectTransform.localEulerAngles = new Vector3(0f, 0f, Mathf.Atan2(pos.y, pos.x) * Mathf.Rad2Deg - 90f);
    }
    private void UpdateFade()
    {
        MinMaxSlider range = UIIndicatorsController.instance.fadeDistanceRange;
        float dist = Vector3.Distance(UIIndicatorsController.instance.cam.transform.position, targetTransform.position);
        outOfDist = dist >= range.Max;
        SetPropertyValue(UIIndicatorsController.instance.distCurve.Evaluate(Mathf.InverseLerp(range.Min, range.Max, dist)));
    }
    private void SetPropertyValue(float value)
    {
        canvasGroup.alpha = value;
    }
    public void SetActive(bool state)
    {
        gameObject.SetActive(state);
    }
}
