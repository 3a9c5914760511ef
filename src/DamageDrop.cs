/*
 * Animates one pooled floating damage number. The controller fills it with SetData and starts it
 * with SetDrop. A coroutine then moves it sideways and along a height curve while fading it, and
 * finally hides it and returns it to the controller's queue. Every timing, distance and curve
 * setting is read from DamageDropController.instance, so that instance must exist before a drop
 * starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class DamageDrop: MonoBehaviour
{
    public TextMeshPro textMesh;


    public void SetActive(bool value)
    {
        gameObject.SetActive(value);
    }

    public void SetData(int damageAmount, Color textColor, float scale)
    {
        textMesh.text = damageAmount.ToString();
        textMesh.color = textColor;
        transform.localScale = Vector3.one * scale;
    }

    public void SetDrop(Vector3 startPos)
    {
        SetActive(true);
        StartCoroutine(DropRoutine(startPos));
    }

    private void DisableAndEnqueue()
    {
        SetActive(false);
        DamageDropController.instance.Enqueue(this);
    }

    private IEnumerator DropRoutine(Vector3 startPos)
    {
        DamageDropController controller = DamageDropController.instance;
        // The sideways offset is picked once per drop along the camera's right axis, anywhere from
        // -dropDistance to +dropDistance, and is scaled in linearly over the drop.
        Vector3 side = controller.camTransform.right * Random.Range(-controller.dropDistance, controller.dropDistance);
        // Copying the colour keeps the RGB set by SetData, so only the alpha is changed below.
        Color color = textMesh.color;
        // Frame time drives the loop. If dropTime is zero or less, the body never runs and the
        // object is hidden and requeued at once.
        for (float t = 0f; t < controller.dropTime; t += Time.deltaTime)
        {
            // For example, with dropTime 0.5, at t = 0.25 p is 0.5, giving half the side offset
            // and the curves sampled at 0.5.
            float p = t / controller.dropTime;
            transform.position = startPos + side * p + Vector3.up * controller.yDropCurve.Evaluate(p) * controller.dropHeight;
            transform.rotation = controller.camTransform.rotation;
            color.a = controller.fadeCurve.Evaluate(p);
            textMesh.color = color;
            yield return null;
        }
        DisableAndEnqueue();
    }
}
