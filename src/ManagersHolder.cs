/*
 * Awake publishes this component as the static instance, giving other code one place to reach the
 * manager references set here.
 */
using UnityEngine;

public class ManagersHolder : MonoBehaviour
{
    public AudioManager audioManager;
    public ZzzObjectPoolManager goPool;
    public WorldChests timeChestManager;
    public UIIndicatorsController IndicatorsManager;
    public ChestManager chestManager;
    public QuestsController questsManager;
    public RoomsController roomManager;

    public static ManagersHolder instance;

    private void Awake()
    {
        instance = this;
    }
}
