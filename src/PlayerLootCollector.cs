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
    }

    private IEnumerator CheckRoutine() {
        return null;
    }

    private void LootCheck() {
    }

    private void OnDrawGizmos() {
    }
}
