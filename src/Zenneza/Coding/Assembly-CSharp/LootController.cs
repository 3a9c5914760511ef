using UnityEngine;

public class LootController : MonoBehaviour
{
	public static LootController instance;

	public LootData[] lootDatas;
}
