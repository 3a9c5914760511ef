/*
 * Publishes a static instance and the player collector's collect point position.
 */
using UnityEngine;

public class UpgradesController : MonoBehaviour
{
    public static UpgradesController instance;

    public Vector3 collectorPosition => PlayerLootCollector.instance.collectTransform.position;

    private void Awake()
    {
        instance = this;
    }
}
