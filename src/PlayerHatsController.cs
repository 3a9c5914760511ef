/*
 * Keeps a singleton list of hat components under hatsTransform, including inactive ones, and shows
 * one hat by index while hiding the rest.
 */
using UnityEngine;

public class PlayerHatsController : MonoBehaviour
{
    public Transform hatsTransform;
    public PlayerHat[] playerHats;
    public static PlayerHatsController instance;

    private void Awake() {
        instance = this;
        WriteHats();
    }

    private void WriteHats() {
        playerHats = hatsTransform.GetComponentsInChildren<PlayerHat>(true);
    }

    private void DisableAllHats() {
        foreach (PlayerHat hat in playerHats)
            hat.gameObject.SetActive(false);
    }

    /// <summary>
    /// hatID indexes the child order collected in Awake.
    /// </summary>
    public void OnHatEquip(int hatID) {
        DisableAllHats();
        playerHats[hatID].gameObject.SetActive(true);
    }
}
