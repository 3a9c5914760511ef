/*
 * Spawns a room's enemies through its EnemieSpawner objects and tracks how many are alive
 * (currEnemiesCount) and how many are owed a respawn (enemiesToRespawnCount). StartSpawn first
 * copies each entry's Bézier curve from its EnemieSpawnerEditor. With onStart set, it also copies
 * the room-level timings into every entry and runs one EnemySpawnRoutine per entry; that routine
 * handles the start delay and uses the entry's spawners in turn. Deaths and respawns are reported
 * from outside: RemoveEnemie is hooked to each enemy's onDie, and AddToRespawnEnemie collects
 * respawn requests. Once enough requests arrive, it spawns from free spawners whose room holds the
 * camera.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemieRoomSpawner : MonoBehaviour
{
    [Header("Enemies")]
    public EnemySpawnData[] enemySpawnDatas;

    [Space(15)]
    [Header("StartSpawnSettings")]
    public float startSpawnBeginDelay;
    public float startSpawnDelay;
    public float startSpawnDelayBetweenTypes;


    [Space(15)]
    [Header("SpawnSettings")]
    public bool spawnAllOnStart;
    public bool reqPlayerRoomChecker;
    /// <summary>
    /// Number of respawn requests needed before AddToRespawnEnemie starts spawning; once reached,
    /// every further request also tries to spawn.
    /// </summary>
    public int reqCountToRespawn;

    [Space(15)]
    [Header("Debug")]
    public int currEnemiesCount;
    public int enemiesToRespawnCount;

    public EnemieSpawner[] enemieSpawners;
    public Room room;
    private void OnEnable()
    {
    }
    public void StartSpawn(bool onStart)
    {
        WriteSpawners();

        if (onStart)
        {
            Debug.LogError("SEtTimings");
            foreach (EnemySpawnData spawnData in enemySpawnDatas)
            {
                spawnData.spawnSettings.startSpawnDelayBetweenTypes = startSpawnDelayBetweenTypes;
                spawnData.spawnSettings.startSpawnDelay = startSpawnDelay;
                spawnData.spawnSettings.startSpawnBeginDelay = startSpawnBeginDelay;

                StartCoroutine(EnemySpawnRoutine(spawnData));
            }
        }
    }

    void WriteSpawners()
    {
        int enemieSpawnDatasCount = enemySpawnDatas.Length;
        for (int e = 0; e < enemieSpawnDatasCount; e++)
        {
            EnemySpawnData enemySpawnData = enemySpawnDatas[e];
            enemySpawnData.enemieSpawnerEditor.ReadSpawners();
            // Writes through the array, so the curve lands on the stored entry's spawnSettings,
            // where EnemySpawn.StartSpawn reads it.
            enemySpawnDatas[e].spawnSettings.bezierCurve = enemySpawnData.enemieSpawnerEditor.bezierCurve;
        }
    }

    void SpawnAllOnStart()
    {
        StartCoroutine(SpawnAllOnStartRoutine());
    }
   
    IEnumerator SpawnAllOnStartRoutine()
    {
        while (!room.isOpen)
        {
            yield return null;
        }
    }
    void SpawnNewEnemie(EnemieData.EnemieType enemieType, EnemieSpawner enemieSpawner, bool imidiateSpawn)
    {
        enemiesToRespawnCount--;
        AddEnemie();
        // An immediate spawn waits 1 s. Otherwise the base wait is jittered by up to 0.3 s either
        // way, so a base of 2 gives 1.7 to 2.3. The wait is set before TrySpawn and put back to
        // the base value right after.
        enemieSpawner.ChangeSpawnWaitTime(imidiateSpawn ? 1f : enemieSpawner.baseSpawnWaitTime + Random.Range(-0.3f, 0.3f));
        enemieSpawner.TrySpawn();
        enemieSpawner.spawnWaitTime = enemieSpawner.baseSpawnWaitTime;
    }

    EnemieSpawner GetNextEnemieSpawner(out int freeSpawnersAmount)
    {
        freeSpawnersAmount = 0;
        EnemieSpawner enemieSpawnerChecker = null;

        for (int i = 0; i < enemieSpawners.Length; i++)
        {
            EnemieSpawner enemieSpawner = enemieSpawners[i];
            // Returns the first free spawner, meaning one with no EnemySpawn or one that is not
            // spawning, and counts every free spawner. Returns null when none is free.
            if ((!enemieSpawner.enemySpawn || !enemieSpawner.enemySpawn.isSpawning) && enemieSpawnerChecker == null)
            {
                enemieSpawnerChecker = enemieSpawner;
            }
            if ((!enemieSpawner.enemySpawn || !enemieSpawner.enemySpawn.isSpawning))
            {
                freeSpawnersAmount++;
            }

        }
        return enemieSpawnerChecker;
    }

    int ActiveSpawnerCount()
    {
        int activeSpawnerCount = 0;

        // Counts the spawners of the room's own EnemieRoomSpawner that still reference an
        // EnemySpawn, whether or not that spawn is mid-flight.
        foreach (EnemieSpawner enemieSpawner in room.enemieRoomSpawner.enemieSpawners)
        {
            if (enemieSpawner.enemySpawn)
            {
                activeSpawnerCount++;
            }
        }
        return activeSpawnerCount;
    }

    void AddEnemie()
    {
        currEnemiesCount++;
    }
    public void RemoveEnemie()
    {
        currEnemiesCount--;
    }

    public void AddToRespawnEnemie(EnemieData.EnemieType enemieType)
    {
        if (!reqPlayerRoomChecker)
        {
            return;
        }

        enemiesToRespawnCount++;

        // Random.Range with int bounds excludes the upper bound, so 3 active spawners give 1, 2 or
        // 3. With 0 or 1 active spawners the count is always 1.
        int newEnemieCount = ActiveSpawnerCount() <= 1 ? 1 : Random.Range(1, ActiveSpawnerCount() + 1);
        Debug.LogWarning("AddToRespawnEnemie " + newEnemieCount + " ActSpwnCount " + ActiveSpawnerCount());
        if (enemiesToRespawnCount >= reqCountToRespawn)
        {
           
                for (int i = 0; i < newEnemieCount; i++)
                {
                    int freeSpawnersAmount;
                    EnemieSpawner enemieSpawner = GetNextEnemieSpawner(out freeSpawnersAmount);

                    // A spawn attempt is dropped, not retried, when no spawner is free or the free
                    // spawner's room lacks the camera. enemiesToRespawnCount drops only for spawns
                    // that actually happen.
                    if (enemieSpawner != null && enemieSpawner.room.isCameraInRoom)
                    {
                        SpawnNewEnemie(enemieType, enemieSpawner, false);
                    }
                }
            
        }
    }
    IEnumerator EnemySpawnRoutine(EnemySpawnData enemySpawnData)
    {
        // The begin delay counts down only while the player is in a room, and it jumps to zero as
        // soon as the camera is in that room. StartSpawn with onStart restores it from the room
        // value.
        while (enemySpawnData.spawnSettings.startSpawnBeginDelay > 0f)
        {
            while (!PlayerController.instance.playerRoomChecker.currentRoom)
            {
                yield return null;
            }

            Room room = PlayerController.instance.playerRoomChecker.currentRoom;
            {
                if (room.isCameraInRoom)
                {
                    enemySpawnData.spawnSettings.startSpawnBeginDelay = 0f;
                }
                else
                {
                    enemySpawnData.spawnSettings.startSpawnBeginDelay -= Time.deltaTime;
                }
            }

            yield return null;
        }

        GameObject subParent = new GameObject("SubEnemieRoomSpawner");
        subParent.transform.parent = transform;

        for (int a = 0; a < enemySpawnData.spawnSettings.spawnAmount; a++)
        {
            float spawnDelay = enemySpawnData.spawnSettings.startSpawnDelay;
            while (spawnDelay > 0f)
            {
                spawnDelay -= Time.deltaTime;
                yield return null;
            }

            // Spawners are used in turn: with 3 spawners, spawn 0 uses spawner 0 and spawn 3 wraps
            // back to spawner 0.
            EnemieSpawner spawner = enemySpawnData.enemieSpawnerEditor.enemieSpawners[(a % enemySpawnData.enemieSpawnerEditor.enemieSpawners.Count)];
            AddEnemie();
            // Each spawn's wait grows by startSpawnDelayBetweenTypes on top of the leftover begin
            // delay, which is 0 or below after the countdown. For example, 0.5 between types gives
            // 0, 0.5 and 1.0 s for the first three spawns.
            spawner.ChangeSpawnWaitTime(enemySpawnData.spawnSettings.startSpawnBeginDelay + enemySpawnData.spawnSettings.startSpawnDelayBetweenTypes * a);
            spawner.TrySpawn();
        }
    }
}
/// <summary>
/// One spawn entry: its spawnSettings receive the curve and, for start spawns, the room's timings,
/// while enemieSpawnerEditor supplies the spawners used in turn.
/// </summary>
[System.Serializable]
public class EnemySpawnData
{
    public SpawnSettings spawnSettings;
    public EnemiesSpawns enemiSpawn;
    public string spawnerKey;
    public EnemieSpawnerEditor enemieSpawnerEditor;

}
[System.Serializable]
public class EnemiesSpawns
{
    public SpawnTypes[] spawnType;
    public EnemieTypes[] enemieTypes;
}
