using UnityEngine;

// Token: 0x020000D0 RID: 208
public class QuestsController : MonoBehaviour
{
	private void Awake()
	{
		QuestsController.instance = this;
	}

	public Quest currentQuest;

	public static QuestsController instance;
}
