/*
 * Drops a list of objects into place one after another, then runs a callback. For each transform,
 * its first child is lifted by dropStartHeight and tweened down to local y 0 with DOTween over
 * dropTime. At the same time its scale tweens from one to scalePower over scaleTime. Any SinScaler
 * under the item is paused for the drop and restarted when the scale tween completes. Awake stores
 * the component in the static instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class RoomDropController : MonoBehaviour
{
    [Header("DropSettings")]
    public float dropStartHeight;
    public float dropTime;
    public float dropItemsAddDelay;
    [Header("ScaleSettings")]
    [Space(15)]
    public float scalePower;
    public float scaleTime;
    public AnimationCurve scaleCurve;

    public static RoomDropController instance;

    private void Awake()
    {
        instance = this;
    }

    public void DropRoom(List<Transform> transforms, Room room, System.Action onFinishDrop = null)
    {
        StartCoroutine(DropRoutine(transforms, room, onFinishDrop));
    }

    private IEnumerator DropRoutine(List<Transform> transforms, Room room, System.Action onFinishDrop = null)
    {
        // A fixed half-second wait comes before the first item moves.
        yield return new WaitForSeconds(0.5f);
        foreach (Transform tr in transforms)
        {
            SinScaler scaler = tr.GetComponentInChildren<SinScaler>();
            if (scaler != null)
            {
                scaler.SetActiveScaler(false);
            }

            // The child is moved and scaled, not tr itself, so each transform needs at least one
            // child. Example: a child at local y 2 with dropStartHeight 5 starts at y 7 and lands
            // at y 0, not at 2.
            Transform transform = tr.GetChild(0);

            float startY = transform.localPosition.y + dropStartHeight;
            Vector3 startPos = new Vector3(transform.localPosition.x,
                startY,
                transform.localPosition.z);
            transform.localPosition = startPos;

            Vector3 targetPos = new Vector3(startPos.x, 0, startPos.z);

            // The scale is forced to one first, so the tween always grows from one toward
            // scalePower, whatever scale the child had.
            transform.localScale = Vector3.one;

            DOTween.To(() => transform.localPosition, x=> transform.localPosition = x, targetPos, dropTime);
            DOTween.To(() => transform.localScale, x => transform.localScale = x, Vector3.one * scalePower, scaleTime).onComplete += () => {
                if (scaler != null)
                {
                    scaler.SetActiveScaler(true);
                }
            };
            // Items start dropByDelay apart. onFinishDrop runs after the last item's delay, so
            // tweens may still be running when it fires if dropTime or scaleTime is longer than
            // dropItemsAddDelay.
            yield return new WaitForSeconds(dropItemsAddDelay);
        }
        onFinishDrop?.Invoke();
    }
}
