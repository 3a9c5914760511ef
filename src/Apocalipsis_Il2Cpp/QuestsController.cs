/*
 * Keeps a static reference to the instance set in Awake, plus a current quest.
 */
using UnityEngine;

public class QuestsController : MonoBehaviour
{
	private void Awake()
	{
		QuestsController.instance = this;
	}

	public Quest currentQuest;

	public static QuestsController instance;
}
