/*
 * When a collider tagged targetTag enters this trigger, its LootCustomCollector is told to collect
 * toward collectTransform, unless it is already collecting or holds no loot.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;

public class CustomLootCollectAgent : MonoBehaviour
{
    public string targetTag;
    [FormerlySerializedAs("collectTRansform")]
    public Transform collectTransform;

    private void OnZoneEnter(LootCustomCollector lootCustomCollector)
    {
        if (!lootCustomCollector.isCollecting && lootCustomCollector.lootCount > 0)
            lootCustomCollector.PlayerCollect(collectTransform);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag(targetTag))
            OnZoneEnter(other.GetComponent<LootCustomCollector>());
    }
}
