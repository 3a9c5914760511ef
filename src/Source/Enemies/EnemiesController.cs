/*
 * Holds the scene's pooled Enemie objects and the static instance other scripts use to look them
 * up by type. Enemie bundles one enemy's components: DisableEnemie hides its renderers and
 * disables its controller, and EnableEnemie reverses that and refills health from enemieData. On
 * Start every enemy is disabled and its animations are clamped on end, so enemies stay hidden
 * until a spawner enables them.
 */
using System;
using UnityEngine;

[Serializable]
public class Enemie : MonoBehaviour
{
    public bool debugControlls;
    public SkinnedMeshRenderer[] renderers;
    public EnemieData enemieData;
    public EnemieController enemieController;
    public EnemieAnims enemieAnims;
    public EnemieHealth enemieHealth;
    public Transform enemieMushTrail;
    public LootData lootData;
    public EnemieGun enemieGun;
    public EnemieHomingRocket enemieHomingRocket;

    public void DisableEnemie()
    {
        foreach (SkinnedMeshRenderer meshRenderer in renderers)
        {
            meshRenderer.enabled = false;
        }
        enemieController.enabled = false;
    }

    public void EnableEnemie()
    {
        foreach (SkinnedMeshRenderer meshRenderer in renderers)
        {
            meshRenderer.enabled = true;
        }
        // Health is reset on every enable, so a reused enemy starts at its data's healthAmount.
        enemieHealth.currentHealth = enemieData.healthAmount;
        enemieController.enabled = true;
    }

    public void OnDequeued()
    {
        gameObject.SetActive(true);
    }

    public void OnQueued()
    {
        gameObject.SetActive(false);
    }
}

public class EnemiesController : MonoBehaviour
{
    public static EnemiesController instance;
    public Enemie[] enemies;
    [Space(15)]
    public bool debugDatas;
    void Awake()
    {
        // Set in Awake so that other objects can look enemies up from their own Start.
        instance = this;
    }
    void Start()
    {
        DisableAllEnemies();
        WriteEnemies();
    }

    void WriteEnemies()
    {
        int lenth = enemies.Length;
        for (int e = 0; e < lenth; e++)
        {
            Enemie enemie = enemies[e];

            enemie.enemieAnims.ClampAnimationOnEnd();
        }
    }
    void DisableAllEnemies()
    {
        int lenth = enemies.Length;
        for (int e = 0; e < lenth; e++)
        {
            Enemie enemie = enemies[e];
            enemie.DisableEnemie();
        }
    }
    /// <summary>
    /// A linear scan returns the first enemy whose data type matches, or null when none does. Later
    /// enemies of the same type are never returned.
    /// </summary>
    public Enemie GetEnemieByType(EnemieData.EnemieType enemieType)
    {
        int lenth = enemies.Length;
        for (int e = 0; e < lenth; e++)
        {
            Enemie enemie = enemies[e];
            if (enemieType == enemie.enemieData.enemieType)
            {
                return enemie;
            }
        }
        return null;
    }

    void OnDrawGizmos()
    {
        // Gizmo data is drawn only when this controller's debugDatas and the enemy's
        // debugControlls are both set.
        if (!debugDatas) return;
        foreach (Enemie enemie in enemies)
        {
            if (!enemie.debugControlls) continue;

            enemie.enemieController.GizmosDebugData();
        }
    }
}
