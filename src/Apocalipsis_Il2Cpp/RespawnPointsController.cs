/*
 * Registers itself as the static instance and, on Start, passes each respawn point the integer
 * saved under the scene's name. WriteRespawnPoints saves the last point's hexaCode under that same
 * key.
 */
using System.Linq;
using UnityEngine;

public class RespawnPointsController : MonoBehaviour
{
	private void Awake()
	{
		RespawnPointsController.instance = this;
	}

	private void Start()
	{
		for (int i = 0; i < this.respawnPoints.Length; i++)
		{
			this.respawnPoints[i].ActivatePoint(PlayerPrefsManager.GetInt(base.gameObject.scene.name, 0));
		}
	}

	private void WriteRespawnPoints()
	{
		Debug.Log(PlayerPrefsManager.GetInt(base.gameObject.scene.name, 0));
		PlayerPrefsManager.SetInt(base.gameObject.scene.name, this.respawnPoints.Last<RespawnPoint>().hexaCode);
	}

	public Vector3 GetClosestRespawnPoint()
	{
		Vector3 position = PlayerManager.instance.transform.position;
		// Reads the static instance's array rather than this one's, and returns the position of
		// the point nearest the player; an empty array throws from First.
		return RespawnPointsController.instance.respawnPoints.OrderBy((RespawnPoint point) => Vector3.Distance(position, point.gameObject.transform.position)).First<RespawnPoint>().transform.position;
	}

	public RespawnPoint[] respawnPoints;

	public static RespawnPointsController instance;
}
