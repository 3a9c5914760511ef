/*
 * Moves one loot pickup through several motions, each a coroutine that ends by calling back or
 * reporting lootType and amount. These are a straight drop into a drop area, a timed fall from a
 * point, a pull toward a moving collector and a flight along a Bézier curve. SingleSpawn and
 * DropFromPosition place and show the item and store an onCollected event. Finishing a drop or
 * collect hides the object and its collider so it can be shown again later. Save writes type,
 * position and rotation into PlayerPrefs under a per-scene counter.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class Loot : MonoBehaviour
{
    public LootData.LootType lootType;

    [Space(15), Header("SavedSettings")]
    public int savedID;

    [Space(15), Header("OtheLootSettings")]
    public LootSettings lootSettings;
    public int amount;

    [Space(15), Header("Other")]
    public Rotator rotatorDropArea;
    public Rotator rotatorEnemyDrop;
    public GameObject colliderObj;

    [Space(15), Header("Debug")]
    public DropToDropAreaData dropToDropAreaData;
    public bool isFromSaved;

    [System.Serializable]
    public struct DropToDropAreaData
    {
        public float dropTime;
        public Vector3 spawnPos;
        public Vector3 destPos;
        public System.Action<int> onDropEnd;
    }

    /// <summary>
    /// Replaced with a new event on every spawn or drop start, so listeners from an earlier use of
    /// this object do not carry over.
    /// </summary>
    private UnityEvent onCollected;

    public void SetActive(bool value)
    {
        gameObject.SetActive(value);
    }

    private void SetActiveCollider(bool value)
    {
        colliderObj.SetActive(value);
    }

    public void SetIsInteractable(bool value) => SetActiveCollider(value);

    public void SetHasOnFloorAnimation(bool value)
    {
        rotatorDropArea.enabled = value;
        rotatorEnemyDrop.enabled = value;
    }

    private void SetRandomRotation()
    {
        rotatorDropArea.GetComponent<Rotator>().enabled = true;
        rotatorEnemyDrop.GetComponent<Rotator>().enabled = true;

        Vector3 targetRot = Vector3.zero;
        // Integer Range excludes the maximum, so the yaw is a whole degree from -180 to 179.
        float rotY = Random.Range(-180, 180);

        if (Random.Range(0, 2) == 0) targetRot = new Vector3(0, rotY, 0);
        else
        {
            targetRot = new Vector3(0, Random.Range(-180, 180), 0);
        }

        transform.localRotation = Quaternion.Euler(targetRot);

        // Either 10 and -30 or -10 and 30, each with a 50% chance, so the two spinners always turn
        // in opposite directions.
        if (Random.Range(0, 2) == 0)
        {
            rotatorDropArea.rotationSpeed = 10;
            rotatorEnemyDrop.rotationSpeed = -30;
        }
        else
        {
            rotatorDropArea.rotationSpeed = -10;
            rotatorEnemyDrop.rotationSpeed = 30;
        }
    }

    private void SetRandomRotationY()
    {
        // The drop-area rotator ends up enabled; the enemy-drop rotator is left as it was.
        rotatorDropArea.GetComponent<Rotator>().enabled = false;
        rotatorDropArea.GetComponent<Rotator>().enabled = true;

        transform.localRotation = Quaternion.Euler(0, Random.Range(-180, 180), 0);
    }

    public void SetDropToDropAreaData(float dropTime, Vector3 spawnPos, Vector3 destPos, System.Action<int> onDropEnd)
    {
        dropToDropAreaData.dropTime = dropTime;
        dropToDropAreaData.spawnPos = spawnPos;
        dropToDropAreaData.destPos = destPos;
        dropToDropAreaData.onDropEnd = onDropEnd;
    }

    /// <summary>
    /// The fresh event has no listeners; this path reports through onDropEnd instead.
    /// </summary>
    public void StartDropToDropArea()
    {
        gameObject.SetActive(true);
        StartCoroutine(DropRoutine());
        onCollected = new UnityEvent();
    }

    public void SingleSpawn(Vector3 position, UnityEvent onCollected, bool randomRotY = true)
    {
        switch (randomRotY)
        {
            case true:
                SetRandomRotationY();
                break;
            case false:
                SetRandomRotation();
                break;
        }

        transform.position = position;

        gameObject.SetActive(true);

        // The new event forwards to the caller's event and drops any listeners left from an
        // earlier spawn.
        this.onCollected = new UnityEvent();
        this.onCollected.AddListener(onCollected.Invoke);
    }

    private IEnumerator DropRoutine()
    {
        // The enemy-drop spinner stops at once; the drop-area spinner is switched off on each
        // frame after the first yield.
        rotatorEnemyDrop.enabled = false;

        float timer = 0;
        while (timer < dropToDropAreaData.dropTime)
        {
            yield return null;
            rotatorDropArea.enabled = false;

            timer += Time.deltaTime;
            // Linear over dropTime: halfway through the item sits midway between spawnPos and
            // destPos, and Lerp clamps any overshoot on the last frame.
            transform.position = Vector3.Lerp(dropToDropAreaData.spawnPos, dropToDropAreaData.destPos, timer / dropToDropAreaData.dropTime);
        }

        // The callback gets amount before the object is hidden.
        dropToDropAreaData.onDropEnd?.Invoke(amount);
        DisableAndEnqueueToPool();
    }

    private void DisableAndEnqueueToPool()
    {
        // Both object and collider go off; SingleSpawn turns the object back on but leaves the
        // collider to SetIsInteractable or a curve drop that does not disable.
        GetComponent<Loot>().SetActive(false);
        GetComponent<Loot>().SetActiveCollider(false);
    }

    private void OnFinishDrop() => DisableAndEnqueueToPool();

    /// <summary>
    /// Runs the same straight drop without the activation and event reset that StartDropToDropArea
    /// performs.
    /// </summary>
    public void EnableDeactivateTimer()
    {
        StartCoroutine(DropRoutine());
    }

    public void DropFromPosition(Vector3 startPos, Vector3 dropPos, MinMaxSlider dropTimeRange, UnityEvent onCollected)
    {
        // false selects the full random spin setup, with the item starting at startPos.
        SingleSpawn(startPos, onCollected, false);

        StartCoroutine(DropFromPositionRoutine(startPos, dropPos, dropTimeRange));
    }

    private IEnumerator DropFromPositionRoutine(Vector3 startPos, Vector3 dropPos, MinMaxSlider dropTimeRange)
    {
        float timer = 0;
        // Each fall picks its own duration from the range.
        float dropTime = dropTimeRange.getRandomValue();

        while (timer < dropTime)
        {
            yield return null;

            timer += Time.deltaTime;
            transform.position = Vector3.Lerp(startPos, dropPos, timer / dropTime);
        }

        // Snaps exactly onto dropPos, then fires the event that SingleSpawn set to forward to the
        // caller.
        transform.position = dropPos;
        onCollected.Invoke();
    }

    public void PlayerCollect(Transform collectTargetTransform, System.Action<LootData.LootType, int> onFinishCollect)
    {
        // Inactive items ignore the call; StopAllCoroutines cancels any drop in progress so only
        // the collect moves the item.
        if (gameObject.activeSelf)
        {
            StopAllCoroutines();
            StartCoroutine(PlayerCollectRoutine(collectTargetTransform, onFinishCollect));

            rotatorDropArea.enabled = false;
            rotatorEnemyDrop.enabled = false;
        }
    }

    private IEnumerator PlayerCollectRoutine(Transform collectTargetTransform, System.Action<LootData.LootType, int> onFinishCollect)
    {
        SetActiveCollider(false);

        Vector3 startPos = transform.position;
        Vector3 targetPos = collectTargetTransform.position;
        Vector3 currPos = transform.position;

        // i rises 3 per second, so the pull lasts about a third of a second; cubic easing means i
        // = 0.5 covers only 12.5% of the way.
        for (float i = 0; i < 1; i += Time.deltaTime * 3)
        {
            yield return null;

            // The target is read every frame, so the item follows a moving collector.
            targetPos = collectTargetTransform.position;
            currPos = Vector3.Lerp(startPos, targetPos, i * i * i);
            transform.position = currPos;
        }

        onFinishCollect?.Invoke(lootType, amount);
        DisableAndEnqueueToPool();
    }

    /// <summary>
    /// Slower variant: i rises 1 per second for about one second, with quadratic easing (i = 0.5
    /// covers 25%).
    /// </summary>
    private IEnumerator PlayerQuestLootCollect(Transform collectTargetTransform, System.Action<LootData.LootType, int> onFinishCollect)
    {
        SetActiveCollider(false);

        Vector3 startPos = transform.position;
        Vector3 targetPos = collectTargetTransform.position;
        Vector3 currPos = transform.position;

        for (float i = 0; i < 1; i += Time.deltaTime * 1f)
        {
            yield return null;

            targetPos = collectTargetTransform.position;
            currPos = Vector3.Lerp(startPos, targetPos, i * i);
            transform.position = currPos;
        }

        onFinishCollect?.Invoke(lootType, amount);
        DisableAndEnqueueToPool();
    }

    public void Save(Vector3 position)
    {
        // The prefix is the scene's build index as text; prefix + "Index" holds the last ID used,
        // read as 0 when missing, so IDs start at 1.
        string key = (SceneUtility.GetBuildIndexByScenePath(gameObject.scene.path).ToString());
        int currentLootID = PlayerPrefs.GetInt(key + "Index") + 1;

        // Past 100000 entries every per-ID key from 0 to the counter is deleted and the counter
        // reset, so numbering restarts at 1.
        if (currentLootID > 100000)
        {
            for (int i = 0; i < currentLootID; i++)
            {
                if (PlayerPrefs.GetInt(key + "Index") != 0)
                {
                    PlayerPrefs.DeleteKey(key + i);
                    PlayerPrefs.DeleteKey(key + i + "PosX");
                    PlayerPrefs.DeleteKey(key + i + "PosY");
                    PlayerPrefs.DeleteKey(key + i + "PosZ");

                    PlayerPrefs.DeleteKey(key + i + "RotX");
                    PlayerPrefs.DeleteKey(key + i + "RotY");
                    PlayerPrefs.DeleteKey(key + i + "RotZ");
                }
            }

            PlayerPrefs.DeleteKey(key);
            PlayerPrefs.SetInt(key + "Index", 0);
        }

        key = (SceneUtility.GetBuildIndexByScenePath(gameObject.scene.path).ToString());
        savedID = PlayerPrefs.GetInt(key + "Index") + 1;

        PlayerPrefs.SetInt(key + "Index", savedID);

        // e.g. build index 3 and a counter of 7: savedID is 8, the type goes under "38" and the
        // position under "38PosX" and so on.
        PlayerPrefs.SetInt(SceneUtility.GetBuildIndexByScenePath(gameObject.scene.path).ToString() + savedID, (int)lootType);

        PlayerPrefs.SetFloat(key + savedID + "PosX", position.x);
        PlayerPrefs.SetFloat(key + savedID + "PosY", position.y);
        PlayerPrefs.SetFloat(key + savedID + "PosZ", position.z);

        // Rotation comes from the current transform as Euler degrees in 0–360, while position
        // comes from the argument.
        PlayerPrefs.SetFloat(key + savedID + "RotX", transform.rotation.eulerAngles.x);
        PlayerPrefs.SetFloat(key + savedID + "RotY", transform.rotation.eulerAngles.y);
        PlayerPrefs.SetFloat(key + savedID + "RotZ", transform.rotation.eulerAngles.z);
    }

    public void SetAmount(int value)
    {
        amount = value;
    }

    public void DropWithCustomCurve(BezierCurve bezierCurve, float time,
        bool startPointToPlayerCollector, bool targetPointToPlayerCollector,
        bool disableOnComplete, bool randomRot, System.Action<LootData.LootType, int> 
        onFinishCollect)
    {
        // Cancels any running motion; randomRot true gives the full spin setup, false a random yaw
        // only.
        StopAllCoroutines();

        if (randomRot) SetRandomRotation();
        else SetRandomRotationY();

        StartCoroutine(DropWithCustomCurveRoutine(bezierCurve, time,
            startPointToPlayerCollector, targetPointToPlayerCollector,
            disableOnComplete, onFinishCollect));
    }

    private IEnumerator DropWithCustomCurveRoutine(BezierCurve bezierCurve, float time, bool startPointToPlayerCollector, bool targetPointToPlayerCollector, bool disableOnComplete, System.Action<LootData.LootType, int> onFinishCollect)
    {
        SetActiveCollider(false);

        // Start can be moved to the current position and the target to the collector position,
        // each read once when the flight begins.
        if (startPointToPlayerCollector) bezierCurve.startPoint = transform.position;
        if (targetPointToPlayerCollector) bezierCurve.targetPoint = UpgradesController.instance.collectorPosition;

        // i / time runs from 0 toward 1 but the loop stops before 1, so the exact end point is set
        // only when disableOnComplete is true.
        for (float i = 0; i < time; i += Time.deltaTime)
        {
            yield return null;

            Vector3 nextPos = bezierCurve.Evaluate(i / time);

            transform.position = nextPos;
        }

        if (disableOnComplete)
        {
            transform.position = bezierCurve.Evaluate(1);
            onFinishCollect?.Invoke(lootType, amount);

            DisableAndEnqueueToPool();
        }
        else SetActiveCollider(true);
    }
}
