/*
 * Inspector data for spawning one loot: its type, amount, optional override settings and a collect
 * event.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;

public class SingleLootSpawner : MonoBehaviour
{
	public LootData.LootType lootType;

	[UnityEngine.Space(15f)]
	[UnityEngine.Header("LootSettings")]
	[FormerlySerializedAs("overriDeLootSettings")]
	public bool overrideLootSettings;

	public bool randomY;

	public LootSettings lootSettings;

	public int amount;

	[UnityEngine.Header("CustomOnCollectEvent")]
	[UnityEngine.Space(15f)]
	public UnityEvent onLootCollected;
}
