/*
 * Draws a two-layer health bar through the _FillAmount material float. SetNewHealth moves the
 * current layer at once. The trailing layer waits lastFillNormilizeWaitTime, then slides to the
 * current value over lastFillNormalizeTime seconds. Hide starts a coroutine that deactivates
 * bodyObj while isHiding is set.
 */
using System.Collections;
using UnityEngine;

public class HealthBar : MonoBehaviour
{
    public GameObject bodyObj;

    public MeshRenderer lastFillMeshRend, currFillMeshRend;

    [Space(15), Header("BarSettings")]
    public float lastFillNormalizeTime;
    public float lastFillNormilizeWaitTime;

    [Space(15), Header("BarData")]
    public float lastFill;
    public float currFill;
    public float lastFillDiff;
    public float lastFillUpdateTimer;

    [Space(15), Header("HideSettings")]
    public float hideTime;
    public AnimationCurve hideCurve;
    public bool isHiding;

    private bool updatedMaterials;

    private void Update()
    {
        if (lastFillUpdateTimer > 0)
            lastFillUpdateTimer -= Time.deltaTime;

        if (lastFillUpdateTimer <= 0 && lastFillDiff != 0)
            UpdateLastFill();
    }

    private void UpdateLastFill()
    {
        // The step is the whole gap scaled by frame time, so the trail takes
        // lastFillNormalizeTime; e.g. a gap of -0.3 with 0.5 s moves 0.6 per second.
        lastFill = Mathf.MoveTowards(lastFill, currFill, Mathf.Abs(lastFillDiff) * (Time.deltaTime / lastFillNormalizeTime));
        if (lastFill == currFill) lastFillDiff = 0;

        SetFillAmount(lastFillMeshRend, lastFill);
    }

    public void ResetBar()
    {
        SetFillAmount(lastFillMeshRend, 1);
        SetFillAmount(currFillMeshRend, 1);
    }

    public void SetNewHealth(float hpNormilized)
    {
        currFill = hpNormilized;
        SetFillAmount(currFillMeshRend, currFill);
        // The gap is measured from where the trailing layer is now, and each new value restarts
        // the wait before it moves.
        lastFillDiff = currFill - lastFill;

        lastFillUpdateTimer = lastFillNormilizeWaitTime;
    }

    private void SetFillAmount(MeshRenderer meshRend, float fillAmount)
    {
        // Reading .material gives this renderer its own material instance, so bars do not share
        // fill values.
        meshRend.material.SetFloat("_FillAmount", fillAmount);
    }

    public void Hide()
    {
        isHiding = true;

        StartCoroutine(HideRoutine());
    }

    private IEnumerator HideRoutine()
    {
        float timer = 0;
        while (timer < hideTime)
        {
            yield return null;

            if (isHiding) bodyObj.SetActive(false);

            timer += Time.deltaTime;
        }
    }
}
