/*
 * Every 0.1 seconds a coroutine scans a sphere around the player on the loot layer. Each Loot it
 * finds gets the collect point and a callback that adds the collected amount to the loot
 * container.
 */
using UnityEngine;
using System.Collections;

public class PlayerLootCollector : MonoBehaviour
{
    [Header("CollectSettings")]
    public float collectRadius;
    public LayerMask lootLayerMask;
    public Transform collectTransform;

    [Header("LootContainer")]
    public LootContainer lootContainer;

    private WaitForSeconds waiter;

    public static PlayerLootCollector instance;

    private void Awake() {
        instance = this;
    }

    private void Start() {
        waiter = new WaitForSeconds(0.1f);
        StartCoroutine(CheckRoutine());
    }

    private IEnumerator CheckRoutine() {
        while (true) {
            yield return waiter;
            LootCheck();
        }
    }

    private void LootCheck() {
        Collider[] colliders = new Collider[32];
        // At most 32 colliders are returned per scan, so any extra loot waits for a later tick.
        int count = Physics.OverlapSphereNonAlloc(transform.position, collectRadius, colliders, lootLayerMask);
        for (int i = 0; i < count; i++) {
            // Searching parents lets loot colliders sit on child objects.
            Loot loot = colliders[i].GetComponentInParent<Loot>();
            if (loot != null)
                loot.PlayerCollect(collectTransform, (lootType, amount) => lootContainer.AddLoot(lootType, (ulong)amount));
        }
    }

    private void OnDrawGizmos() {
        Gizmos.DrawWireSphere(transform.position, collectRadius);
    }
}
