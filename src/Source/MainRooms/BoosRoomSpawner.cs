/*
 * Runs a boss room. The boss's killed state is persisted in PlayerPrefs under key plus
 * "_isKilled". Spawn chooses among three paths: finishing a fight that has already begun, closing
 * the doors and bringing the boss in, or just moving the player to the spawner when the boss is
 * already dead. SpawnRoutine places the spawner ahead of the player, starts a spawn flight and
 * waits until the boss controller stops spawning. SpawnBoss then starts the fight and launches a
 * second spawn. Enemie_onDie stores the kill, reopens the doors and allows turret spawns.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BoosRoomSpawner : MonoBehaviour
{
    public string key;
    public EnemieData.EnemieType enemieType;
    [Header("SpawnSettings")]
    [Space(15)]
    public float startSpawnDelay;
    public EnemieSpawner enemieSpawner;


    [Space(15)]
    [Header("Debug")]
    public bool isKilled;
    public Room room;
    private void Awake()
    {
        LoadIsKilled();
    }

    void LoadIsKilled()
    {
        string key = this.key + "_isKilled";
        // The flag is stored as the string "true" or "false", and with no saved entry the default
        // parses to false.
        this.isKilled = bool.Parse(PlayerPrefs.GetString(key, "false"));
    }



    public void Spawn()
    {
        Enemie enemie = EnemiesController.instance.GetEnemieByType(enemieType);

        // If the boss fight has already begun, the room is resolved as killed right away. Unlike
        // Enemie_onDie, CompleteKill does not write the flag to PlayerPrefs.
        if (enemie.enemieController.bossFightStarted)
        {
            CompleteKill();
        }
        else
        {
            room.doorWayController.CloseDoorWays();
            if (!isKilled)
            {
                StartCoroutine(SpawnRoutine());
            }
            else
            {
                PlayerController.instance.transform.position = enemieSpawner.transform.position;
            }
        }
    }

    void CompleteKill()
    {
        room.doorWayController.OpenDoorWays();
        isKilled = true;



        enemieSpawner.gameObject.SetActive(false);

        Enemie enemie = EnemiesController.instance.GetEnemieByType(enemieType);
        enemie.DisableEnemie();
    }
    IEnumerator SpawnRoutine()
    {
        Enemie enemie = EnemiesController.instance.GetEnemieByType(enemieType);
        // The spawner goes 10 units in front of the player and faces the player's position dropped
        // to height 0.
        enemieSpawner.transform.position = PlayerController.instance.transform.position + PlayerController.instance.transform.forward * 10f;
        enemieSpawner.transform.LookAt(new Vector3(PlayerController.instance.transform.position.x,0f,PlayerController.instance.transform.position.z));
        enemieSpawner.gameObject.SetActive(true);

        enemieSpawner.ChangeSpawnWaitTime(startSpawnDelay);
        enemieSpawner.TrySpawn();

        yield return null;

        Enemie tempEnemie = null;
        foreach (Enemie enemieItter in EnemiesController.instance.enemies.Where(_=>_.enemieData.enemieType==enemie.enemieData.enemieType))
        {
            if (enemieItter.enemieController.isSpawning)
            {
                tempEnemie = enemieItter;
                break;
            }
        }

        // EnemySpawn sets this flag when its flight starts and clears it at the end, so this loop
        // waits out the whole flight.
        while (enemie.enemieController.isSpawning)
        {
            yield return null;
        }

        SpawnBoss();
        Destroy(enemieSpawner.gameObject);
    }
    void SpawnBoss()
    {
        Enemie enemie = EnemiesController.instance.GetEnemieByType(enemieType);
        enemie.enemieController.StartBossFight();
        enemie.enemieController.transform.localEulerAngles = new Vector3(0f, transform.localEulerAngles.y, 0f);

        enemie.debugControlls = true;
        enemie.enemieController.enabled = true;
        enemie.enemieController.enemieHealth.onDie += Enemie_onDie;
        // The agent is warped rather than moved, so it lands on the spawner's position without
        // pathing. The spawner then moves to the boss, faces the player and runs a second spawn
        // with a 1 s wait.
        enemie.enemieController.navMeshAgent.Warp(enemieSpawner.transform.position);

        enemieSpawner.transform.position = enemie.enemieController.transform.position;
        enemieSpawner.transform.LookAt(PlayerController.instance.transform);

        enemieSpawner.ChangeSpawnWaitTime(1f);
        enemieSpawner.TrySpawn();
    }

    private void Enemie_onDie()
    {
        isKilled = true;
        PlayerPrefs.SetString(key + "_isKilled", "true");
        room.doorWayController.OpenDoorWays();

        Debug.LogError("Enemie_onDie");

        Enemie enemie = EnemiesController.instance.GetEnemieByType(enemieType);
        enemie.enemieData.canSpawnTurret = true;

       
    }
}
public enum EnemieTypes { Cyber }
