using System.Linq;
using UnityEngine;

// Token: 0x020000D4 RID: 212
public class RespawnPointsController : MonoBehaviour
{
	// Token: 0x06000459 RID: 1113 RVA: 0x0001ABB6 File Offset: 0x00018DB6
	private void Awake()
	{
		RespawnPointsController.instance = this;
	}

	// Token: 0x0600045A RID: 1114 RVA: 0x0001A1E4 File Offset: 0x000183E4
	private void Start()
	{
		RespawnPoint[] array = this.respawnPoints;
		for (int i = 0; i < array.Length; i++)
		{
			array[i].ActivatePoint(PlayerPrefsManager.GetInt(base.gameObject.scene.name, 0));
		}
	}

	// Token: 0x0600045B RID: 1115 RVA: 0x0001ABBE File Offset: 0x00018DBE
	private void WriteRespawnPoints()
	{
		Debug.Log(PlayerPrefsManager.GetInt(base.gameObject.scene.name, 0));
		PlayerPrefsManager.SetInt(base.gameObject.scene.name, this.respawnPoints.Last<RespawnPoint>().hexaCode);
	}

	// Token: 0x0600045C RID: 1116 RVA: 0x0001A44C File Offset: 0x0001864C
	public Vector3 GetClosestRespawnPoint()
	{
		Vector3 position = PlayerManager.instance.transform.position;
		return RespawnPointsController.instance.respawnPoints.OrderBy((RespawnPoint point) => Vector3.Distance(position, point.gameObject.transform.position)).First<RespawnPoint>().transform.position;
	}

	// Token: 0x040004BA RID: 1210
	public RespawnPoint[] respawnPoints;

	// Token: 0x040004BB RID: 1211
	public static RespawnPointsController instance;
}
