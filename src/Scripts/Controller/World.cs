/*
 * Init initializes the chests only when a WorldChests is assigned.
 */
using UnityEngine;

public class World : MonoBehaviour
{
    public WorldChests worldChests;
    public UpgradeLimitSettings[] upgradeLimitSettings;

    public void Init()
    {
        if (worldChests) worldChests.Init();
    }
}
