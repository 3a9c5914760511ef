/*
 * Turns every doorway object on to close the ways and off to open them, through one shared setter.
 */
using UnityEngine;

public class DoorWayController : MonoBehaviour
{
	public void CloseDoorWays()
	{
		this.SetDoorWays(true);
	}

	public void OpenDoorWays()
	{
		this.SetDoorWays(false);
	}

	private void SetDoorWays(bool closed)
	{
		foreach (GameObject doorWay in this.doorWays)
		{
			doorWay.SetActive(closed);
		}
	}

	public GameObject[] doorWays;
}
