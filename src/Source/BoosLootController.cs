/*
 * Static instance that spawns an unrotated copy of its loot prefab at a position.
 */
using UnityEngine;

public class BoosLootController : MonoBehaviour
{
    public static BoosLootController instance;

    public Loot lootPrefab;

    void Awake()
    {
        instance = this;
    }

    public void SpawnLoot(Vector3 position)
    {
        Instantiate(lootPrefab, position, Quaternion.identity);
    }
}
