/*
 * Publishes the player's component as a static instance when it wakes.
 */
using UnityEngine;

public class PlayerManager : MonoBehaviour
{
	private void Awake()
	{
		PlayerManager.instance = this;
	}

	public static PlayerManager instance;
}
