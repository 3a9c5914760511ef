using UnityEngine;

public class BoosLootController : MonoBehaviour
{
    public static BoosLootController instance;

    public Loot lootPrefab;
    public int lootCount;

    void Awake()
    {
        instance = this;
    }

    public void SpawnLoot(Vector3 position)
    {
        for (int i = 0; i < lootCount; i++)
        {
            Instantiate(lootPrefab, position, Quaternion.identity);
        }
    }
}
