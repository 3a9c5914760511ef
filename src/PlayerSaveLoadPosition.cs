using System.Collections;
using UnityEngine;

public class PlayerSaveLoadPosition : MonoBehaviour
{
    public float saveInterval;

    private WaitForSeconds wait;

    public static PlayerSaveLoadPosition instance;

    private void Awake() {
        instance = this;
    }

    private void Start() {
        this.wait = new WaitForSeconds(this.saveInterval);
    }

    private void LoadPosition() {
    }

    private IEnumerator FixPositionRoutine() {
        return null;
    }

    private void SavePosition() {
    }

    private IEnumerator SaveRoutine() {
        return null;
    }

    public void StopSave() {
    }

    public void ResetSave() {
    }
}
