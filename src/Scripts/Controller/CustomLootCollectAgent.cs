using UnityEngine;
using UnityEngine.Events;

public class CustomLootCollectAgent : MonoBehaviour
{
    public string targetTag;
    public Transform collectTRansform;

    private void OnZoneENter(LootCustomCollector lootCustomCollector)
    {
        if (!lootCustomCollector.isCollecting && lootCustomCollector.lootCount > 0)
            lootCustomCollector.PlayerCollect(collectTRansform);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag(targetTag))
            OnZoneENter(other.GetComponent<LootCustomCollector>());
    }
}
