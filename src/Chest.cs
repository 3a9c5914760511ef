/*
 * A chest that scales its body in when shown and spawns pooled loot at dropTransform when hidden
 * through SetActiveChest(false), giving each spawned item a random entry of dropLootDatas.
 * Activating it plays a sound, fires onActivate, clears the time chest manager's full flag and
 * reports the chest to that manager.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class Chest : MonoBehaviour
{
    [Header("DropSettings")]
    public Transform dropTransform;
    public DropLootSettings dropLootSettings;
    public DropLootData[] dropLootDatas;
    [Space(15)]
    [Header("RoomSettings")]
    public Room roomOwner;
    public Quest reqQuest;
    [Header("Events")]
    [Space(15)]
    public UnityEvent onActivate;
    [Header("Body")]
    [Space(15)]
    public GameObject chestBody;
    public GameObject actionAreaBody;
    [Space(15)]
    [Header("Debug")]
    public bool isActivated;
    public UIIndicator uIIndicator;
    bool hasIndicator;

    /// <summary>
    /// Spawns minDropLootCount items. The first drop recorded on dropLootSettings picks a random
    /// pool type from objectList; every later item spawns dropLoots.objectPoolType.
    /// </summary>
    public void DropLoot()
    {
        for (int i = 0; i < dropLootSettings.minDropLootCount; i++)
        {
            GameObject lootObj = null;

            if (dropLootSettings.dropped)
            {
                GameObject obj = FunctionsHolder.GetRandomFromArray(dropLootSettings.dropLoots.objects);
                print("DROPPPPPPPPPPEEEEEEED:" + obj.name);
                lootObj = ManagersHolder.instance.goPool.SpawnPooledObject(dropLootSettings.dropLoots.objectPoolType, dropTransform.position, dropTransform.rotation);
            }
            else
            {
                // Set before spawning, so the remaining iterations and any later call take the
                // other branch.
                dropLootSettings.dropped = true;
                ZzzObjectPoolManager.ObjectPoolingType objType = FunctionsHolder.GetRandomFromArray(dropLootSettings.dropLoots.objectList.ToArray());
                print("FIRST DROPPPPPPPPPPEEEEEEED:" + objType);

                lootObj = ManagersHolder.instance.goPool.SpawnPooledObject(objType, dropTransform.position, dropTransform.rotation);
            }

            // The pooled object must carry an InventoryItem, or the next line throws on a null
            // reference.
            InventoryItem lootInvItem = lootObj.GetComponent<InventoryItem>();
            lootInvItem.Init(FunctionsHolder.GetRandomFromArray(dropLootDatas));
        }
    }

    public void SetActiveChest(bool value)
    {
        chestBody.SetActive(value);
        actionAreaBody.SetActive(value);

        // Showing starts the scale-in animation; hiding drops loot right away, so every hide call
        // spawns another batch.
        if (value)
        {
            StartCoroutine(EnableRoutine());
        }
        else
        {
            DropLoot();
        }
    }

    public void ActivateChest()
    {
        ManagersHolder.instance.audioManager.PlayOneShot(1, chestBody.transform.position, null, 80f, 1.8f);

        isActivated = true;
        onActivate.Invoke();
        // The full flag is cleared before this chest is handed to OnChestDeactiveted.
        ManagersHolder.instance.timeChestManager.isFull = false;
        ManagersHolder.instance.timeChestManager.OnChestDeactiveted(this);
    }

    public void DeactivateChest()
    {

    }

    void CreateIndicator()
    {
        GameObject uIndicator = ManagersHolder.instance.IndicatorsManager.InstantiateEnemySpIndicator(transform);

        uIIndicator = uIndicator.GetComponent<UIIndicator>();
        hasIndicator = true;
    }

    IEnumerator EnableRoutine()
    {
        // Grows the body from 0.05 to full scale, with 0.15 as the duration argument.
        yield return ZzzFunctions.SetSingleton.ScaleSingleton(chestBody.transform, new Vector3(0.05f, 0.05f, 0.05f), Vector3.one, 0.15f);
    }

    private void OnDrawGizmos()
    {
        Debug.DrawRay(transform.position, transform.up * 10f);
    }
}
