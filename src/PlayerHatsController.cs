using UnityEngine;

public class PlayerHatsController : MonoBehaviour
{
    public Transform hatsTransform;
    public PlayerHat[] playerHats;
    public static PlayerHatsController instance;

    private void Awake() {
        instance = this;
    }

    private void WriteHats() {

    }

    private void DisableAllHats() {

    }

    public void OnHatEquip(int hatID) {

    }
}
