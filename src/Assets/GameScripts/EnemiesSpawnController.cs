/*
 * Holds scene-wide spawn and masking settings, reachable through the static instance that Awake
 * assigns.
 */
using UnityEngine;
using UnityEngine.Events;

public class EnemiesSpawnController : MonoBehaviour
{
    public bool spawnAllOnStart;

    [Space(15), Header("Masking")]
    public bool maskOnSpawn;
    public string maskLayer;
    public string enemieLayer;

    public static EnemiesSpawnController instance;

    private void Awake()
    {
        instance = this;
    }
}
