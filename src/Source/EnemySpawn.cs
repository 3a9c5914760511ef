/*
 * Places a pooled enemy into the world for a room spawner. StartSpawnFast does this at once and
 * destroys this object. StartSpawn moves this object along a Bézier curve for the spawner's wait
 * time; SpawnRoutine then moves the enemy's controller to the end pose, enables it, notifies the
 * spawner and destroys the eye child. Both paths hook the room spawner's RemoveEnemie to the
 * enemy's onDie, so its live count drops on death. AddToRespawn unhooks it and hands the Cyber
 * type back for respawn.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemySpawn : MonoBehaviour
{
    [Space(15)]
    [Header("Debug")]
    public bool isSpawning;
    public Room enemieRoom;
    public EnemieSpawner enemieSpawner;
    public EnemieRoomSpawner enemieRoomSpawner;

    Enemie enemie;
    public void StartSpawnFast(SpawnSettings spawnSettings, EnemieRoomSpawner enemieRoomSpawner, Room enemieRoom)
    {
        this.enemieRoomSpawner = enemieRoomSpawner;
        this.enemieRoom = enemieRoom;

        enemie=EnemiesController.instance.GetEnemieByType(spawnSettings.enemieType);

        enemie.enemieController.transform.position = transform.position;
        enemie.enemieController.transform.rotation = transform.rotation;
        enemie.enemieController.enabled = true;

        isSpawning = false;
        enemie.enemieHealth.onDie += enemieRoomSpawner.RemoveEnemie;
        enemie.EnableEnemie();

        Debug.LogError("FastSpawn");
        GameObject.Destroy(gameObject);
    }
    public void StartSpawn(SpawnSettings spawnSettings, EnemieSpawner enemieSpawner, EnemieRoomSpawner enemieRoomSpawner, Room enemieRoom)
    {
        this.enemieSpawner = enemieSpawner;
        this.enemieRoomSpawner = enemieRoomSpawner;
        this.enemieRoom = enemieRoom;



        enemie=EnemiesController.instance.GetEnemieByType(spawnSettings.enemieType);
        isSpawning = true;
        // Flagging the controller as spawning lets BoosRoomSpawner wait on it until SpawnRoutine
        // clears the flag.
        enemie.enemieController.isSpawning = true;

        // The curve is in the spawner's frame; taken to world space now, as a boss spawner is destroyed during its flight
        Transform spawnerTransform = enemieSpawner.transform;
        BezierCurve bezierCurve = new BezierCurve { bezierPoints = System.Array.ConvertAll(spawnSettings.bezierCurve.bezierPoints,
            point => new BezierCurve.BezierPoint { p0 = spawnerTransform.TransformPoint(point.p0), p1 = spawnerTransform.TransformPoint(point.p1) }) };
        SetRotation(bezierCurve);

        StartCoroutine(SpawnRoutine(bezierCurve));
    }

    void SetRotation(BezierCurve bezierCurve)
    {
        // The spawn faces along the first curve point's p1-to-p0 direction, flattened onto the
        // horizontal plane.
        Vector3 direction = (bezierCurve.bezierPoints[0].p0 - bezierCurve.bezierPoints[0].p1).normalized;
        Vector3 projectedForward = Vector3.ProjectOnPlane(direction, Vector3.up).normalized;
        transform.forward = projectedForward;
    }

    IEnumerator SpawnRoutine(BezierCurve bezierCurve)
    {
        float spawnWaitTime = enemieSpawner.spawnWaitTime;

        while (spawnWaitTime > 0f)
        {
            spawnWaitTime -= Time.deltaTime;

            // The curve is evaluated with remaining time divided by total time, so it runs from 1
            // toward 0. With a 2 s wait, 0.5 s in gives 0.75.
            Vector3 progressPos = bezierCurve.Evaluate(spawnWaitTime / enemieSpawner.spawnWaitTime);
            transform.position = progressPos;

            yield return null;
        }

        enemie.enemieController.transform.position = transform.position;
        enemie.enemieController.transform.rotation = transform.rotation;
        enemie.enemieController.enabled = true;

        isSpawning = false;
        enemie.enemieController.isSpawning = false;
        // Removing before adding keeps a single RemoveEnemie subscription even if an earlier spawn
        // already hooked this enemy.
        enemie.enemieHealth.onDie -= enemieRoomSpawner.RemoveEnemie;
        enemie.enemieHealth.onDie += enemieRoomSpawner.RemoveEnemie;
        enemie.EnableEnemie();
        enemieSpawner.OnEndSpawn();

        enemie.enemieAnims.PlayAnimOnce("Spawn", 1f, 0f, 0f);

        // Expects the first child to carry an EnemySpawnEye, whose object is destroyed once the
        // enemy is live.
        EnemySpawnEye spawner = transform.GetChild(0).GetComponent<EnemySpawnEye>();
        Destroy(spawner.gameObject);
    }

    public void AddToRespawn()
    {
        enemie=EnemiesController.instance.GetEnemieByType(EnemieData.EnemieType.Cyber);
        enemie.enemieHealth.onDie -= enemieRoomSpawner.RemoveEnemie;
        enemieRoomSpawner.AddToRespawnEnemie(EnemieData.EnemieType.Cyber);

        Destroy(gameObject);
    }
}
public enum SpawnTypes { Fast, Portal }
