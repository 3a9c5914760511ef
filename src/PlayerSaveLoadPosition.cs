/*
 * Stores the player's position in PlayerPrefs under per-scene, per-axis keys. Start restores a
 * saved position if one exists, then a coroutine saves every saveInterval seconds until StopSave
 * halts it.
 */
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
        LoadPosition();
        StartCoroutine(SaveRoutine());
    }

    /// <summary>
    /// For a scene named Level1, the X key is Level1PlayerPosX.
    /// </summary>
    private string Key(string axis) {
        return gameObject.scene.name + "PlayerPos" + axis;
    }

    private void LoadPosition() {
        // Only X is checked, because SavePosition writes all three axes together.
        if (PlayerPrefs.HasKey(Key("X"))) {
            transform.position = new Vector3(PlayerPrefs.GetFloat(Key("X")), PlayerPrefs.GetFloat(Key("Y")), PlayerPrefs.GetFloat(Key("Z")));
            // The loaded position is reapplied one frame later, overriding anything that moved the
            // player during the first frame.
            StartCoroutine(FixPositionRoutine());
        }
    }

    private IEnumerator FixPositionRoutine() {
        Vector3 position = transform.position;
        yield return null;
        transform.position = position;
    }

    private void SavePosition() {
        PlayerPrefs.SetFloat(Key("X"), transform.position.x);
        PlayerPrefs.SetFloat(Key("Y"), transform.position.y);
        PlayerPrefs.SetFloat(Key("Z"), transform.position.z);
    }

    private IEnumerator SaveRoutine() {
        while (true) {
            yield return this.wait;
            SavePosition();
        }
    }

    public void StopSave() {
        // This also ends a pending FixPositionRoutine, not only the save loop.
        StopAllCoroutines();
    }

    public void ResetSave() {
        PlayerPrefs.DeleteKey(Key("X"));
        PlayerPrefs.DeleteKey(Key("Y"));
        PlayerPrefs.DeleteKey(Key("Z"));
    }
}
