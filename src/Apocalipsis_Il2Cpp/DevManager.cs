/*
 * Sets itself as the static instance in Awake and shows a room's name in its text field, or empty
 * text when the room is null.
 */
using TMPro;
using UnityEngine;

public class DevManager : MonoBehaviour
{
	private void Awake()
	{
		DevManager.instance = this;
	}

	public void SetCurrRoomText(Transform room)
	{
		this.currRoomText.text = (room != null) ? room.name : "";
	}

	public TextMeshProUGUI currRoomText;

	public static DevManager instance;
}
