/*
 * While isActive, cycles the colour of the SpriteRenderer on this object along a sine wave whose
 * phase grows by speed per second. By default the whole colour lerps from startColor to endColor.
 * With onlyAlpha set, RGB is kept, and alpha comes from MathHelper.Remap of the 0..1 sine value
 * with alphaRange's Min and Max. The renderer is fetched in Start.
 */
using UnityEngine;

public class SinSpriteColorChanger : MonoBehaviour
{
    public Color startColor;
    public Color endColor;
    [Space(5)]
    public bool onlyAlpha;
    public MinMaxSlider alphaRange;
    public float speed;

    [Header("Debug")]
    [Space(15)]
    public bool isActive;

    private SpriteRenderer spriteRenderer;
    private float time;
    private float sinValue;

    // Start is called before the first frame update
    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        if (isActive)
        {
            UpdateTime();
            UpdateSinValue();
            UpdateColor();
        }
    }

    private void UpdateTime()
    {
        time += speed * Time.deltaTime;
    }

    private void UpdateSinValue()
    {
        sinValue = Mathf.Sin(time) * 0.5f + 0.5f;
    }

    private void UpdateColor()
    {
        if (!onlyAlpha)
        {
            spriteRenderer.color = Color.Lerp(startColor, endColor, sinValue);
        }
        else
        {
            // The current colour is read back so that only its alpha is replaced and RGB set
            // elsewhere stays.
            Color color = spriteRenderer.color;
            color.a = MathHelper.Remap(sinValue, 0, 1, alphaRange.Min, alphaRange.Max);
            spriteRenderer.color = color;
        }
    }

    public void SetActiveScaler(bool value)
    {
        isActive = value;
    }
}
