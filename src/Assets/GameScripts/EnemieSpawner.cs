/*
 * Tracks whether a spawn is in progress and fires start and end events around it, with optional
 * custom events that can be delayed in real time. TrySpawn marks the spawn as started,
 * instantiates an EnemySpawn prefab at this transform and passes it the settings, this spawner,
 * the room's enemieRoomSpawner and the room. The isOnSpawn flag makes OnStartSpawn and OnEndSpawn
 * alternate: a repeated call to either does nothing until the other has run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class EnemieSpawner : MonoBehaviour
{
    public bool isOnSpawn;

    [Space(15), Header("Spawn")]
    public EnemySpawn enemySpawnPrefab;
    public SpawnSettings spawnSettings;
    public Room room;
    public float baseSpawnWaitTime;
    public float spawnWaitTime;
    public EnemySpawn enemySpawn;

    [Space(15), Header("CustomEvents")]
    public float customStartDelay;
    public UnityEvent onCustomStart;
    [Space(5)]
    public float customEndDelay;
    public UnityEvent onCustomEnd;

    [Space(15), Header("Events")]
    public UnityEvent onStartSpawn;
    public UnityEvent onEndSpawn;

    [Header("Events"), Space(15)]
    public bool isActive;

    public void OnStartSpawn()
    {
        if (isOnSpawn) return;
        isOnSpawn = true;

        onStartSpawn?.Invoke();
        // A delay of zero or less invokes onCustomStart at once; a positive delay such as 1.5
        // invokes it 1.5 real seconds later through the coroutine.
        if (customStartDelay > 0) StartCoroutine(CustomEventRoutine(customStartDelay, onCustomStart));
        else onCustomStart?.Invoke();
    }

    public void OnEndSpawn()
    {
        if (!isOnSpawn) return;
        isOnSpawn = false;
        
        onEndSpawn?.Invoke();
        if(customEndDelay > 0) StartCoroutine(CustomEventRoutine(customEndDelay, onCustomEnd));
        else onCustomEnd?.Invoke();
    }

    IEnumerator CustomEventRoutine(float delay, UnityEvent unityEvent)
    {
        // WaitForSecondsRealtime ignores Time.timeScale, so the delay still elapses while the game
        // is paused or slowed.
        yield return new WaitForSecondsRealtime(delay);
        unityEvent?.Invoke();
    }

    public void ChangeSpawnWaitTime(float value)
    {
        spawnWaitTime = value;
    }

    public void TrySpawn()
    {
        // If a spawn is already marked as running, the events are skipped here, but a new
        // EnemySpawn is still instantiated below.
        OnStartSpawn();
        // A new instance is created on every call, and this field keeps only the most recent one.
        enemySpawn = Instantiate(enemySpawnPrefab, transform.position, transform.rotation);
        enemySpawn.StartSpawn(spawnSettings, this, room.enemieRoomSpawner, room);
    }

    public void SetActiveSpawner(bool value)
    {
        isActive = value;
    }
}
