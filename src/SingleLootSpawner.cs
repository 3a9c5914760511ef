using UnityEngine;
using UnityEngine.Events;

public class SingleLootSpawner : MonoBehaviour
{
	public LootData.LootType lootType;

	[UnityEngine.Space(15f)]
	[UnityEngine.Header("LootSettings")]
	public bool overriDeLootSettings;

	public bool randomY;

	public LootSettings lootSettings;

	public int amount;

	[UnityEngine.Header("CustomOnCollectEvent")]
	[UnityEngine.Space(15f)]
	public UnityEvent onLootCollected;
}
