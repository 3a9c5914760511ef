/*
 * Holds an enemy's health and agent references with spawning and boss-fight flags; GizmosDebugData
 * draws the rage radius from the Enemie component's data.
 */
using UnityEngine;
using UnityEngine.AI;

public class EnemieController : MonoBehaviour
{
    public EnemieHealth enemieHealth;
    public NavMeshAgent navMeshAgent;

    [Space(15)]
    [Header("Debug")]
    public bool isSpawning;
    public bool bossFightStarted;

    public void StartBossFight()
    {
        bossFightStarted = true;
    }

    public void GizmosDebugData()
    {
        Gizmos.DrawWireSphere(transform.position, GetComponent<Enemie>().enemieData.rageRadius);
    }
}
