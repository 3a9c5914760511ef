/*
 * Spawns boss loot at lootDropTransform when the Cyber enemy's health raises onDie, subscribing in
 * Start.
 */
using UnityEngine;

public class EnemyLootDroper : MonoBehaviour
{
    public Transform lootDropTransform;

    Enemie enemie;
    void Start()
    {
        enemie=EnemiesController.instance.GetEnemieByType(EnemieData.EnemieType.Cyber);
        enemie.enemieHealth.onDie += Enemie_onDie;
    }

    private void Enemie_onDie()
    {
        BoosLootController.instance.SpawnLoot(lootDropTransform.position);
    }
}
