/*
 * Manages one group of chests. Init shows any chest whose body is hidden, loads or seeds a respawn
 * timer persisted through ES3, tries to activate chests, and then repeats that attempt every
 * respawnTime seconds. Each attempt picks a random chest from the default room's chest creator
 * rather than from this component's array, and is gated by currentActiveChestsCount against the
 * chest manager's maxActiveChests.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.Events;

public class WorldChests : MonoBehaviour
{

    [Space(15)]
    [Header("SpawnSettings")]
    public bool spawnOnRoomOpen;
    public float respawnTime;
    [Space(15)]
    [Header("Chests")]
    public Chest[] chests;
    [Space(15)]
    [Header("Timer")]
    public DeltaTimeController deltaTimeController;
    [Space(15)]
    [Header("Debug")]
    public double timer;
    public int currentActiveChestsCount;
    public bool isFull;

    #region INIT

    /// <summary>
    /// Meant to run once: each call starts another TimerRoutine and subscribes OnAfterLostFocus
    /// again.
    /// </summary>
    public void Init()
    {
        LoadChests();

        SetTimerOnStart();

        CheckForSpawn();

        StartCoroutine(TimerRoutine());
    }

    #endregion

    /// <summary>
    /// Adds every chest to the manager's shared list; calling it twice adds duplicates.
    /// </summary>
    void WriteChests()
    {
        for (int i = 0; i < chests.Length; i++)
        {
            ManagersHolder.instance.chestManager.allChests.Add(chests[i]);
        }
    }

    public void SetActiveAllChests(bool value)
    {
        for (int i = 0; i < chests.Length; i++)
        {
            chests[i].SetActiveChest(value);
        }
    }

    /// <summary>
    /// Each chest with an inactive body is shown through SetActiveChest(true), which also plays its
    /// scale-in; chests that are already visible are skipped.
    /// </summary>
    void LoadChests()
    {
        for (int i = 0; i < chests.Length; i++)
        {
            var wasActivated = false;

            if (chests[i].chestBody.activeSelf)
            {
                continue;
            }

            if (!wasActivated)
            {
                chests[i].SetActiveChest(true);
            }
        }
    }

    /// <summary>
    /// The key joins the chest manager's id, its separator and the chest's ToString text, and true
    /// is stored for each activated chest.
    /// </summary>
    void SaveChests()
    {
        for (int i = 0; i < chests.Length; i++)
        {
            if (chests[i].isActivated)
            {
                ES3.Save(ManagersHolder.instance.chestManager.worldChestsId.ToString() + ManagersHolder.instance.chestManager.separator + chests[i].ToString(), true);
            }
        }
    }

    public void ActivateChest(Chest chest)
    {
        chest.ActivateChest();
    }

    public void OnChestDeactiveted(Chest chest)
    {
        // No lower bound: repeated calls push the count below zero, which keeps the cap check in
        // ActivateRandomChest passing.
        currentActiveChestsCount--;
    }

    /// <summary>
    /// For each chest owned by the opened room whose required quest is the current quest and that
    /// is not yet activated, calls SetActiveChest(false), which in Chest hides the body and drops
    /// loot.
    /// </summary>
    public void ActivateChestOnRoomOpen(Room room)
    {
        if (chests.Length <= 0)
        {
            return;
        }

        for (int i = 0; i < chests.Length; i++)
        {
            if (chests[i].roomOwner == room && chests[i].reqQuest == ManagersHolder.instance.questsManager.currentQuest)
            {
                if (!chests[i].isActivated)
                {
                    chests[i].SetActiveChest(false);
                }
            }
        }
    }

    void ActivateRandomChest()
    {
        if (deltaTimeController == null)
        {
            return;
        }

        if (chests.Length <= 0)
        {
            return;
        }

        if (currentActiveChestsCount < ManagersHolder.instance.chestManager.maxActiveChests)
        {
            if (ManagersHolder.instance.roomManager.defaultRoom.chestCreator == null)
            {
                return;
            }

            if (ManagersHolder.instance.roomManager.defaultRoom.chestCreator.worldChests == null)
            {
                return;
            }

            // The pick comes from the default room's creator, so the same chest can be chosen
            // again even if it is already activated.
            var freeChests = ManagersHolder.instance.roomManager.defaultRoom.chestCreator.worldChests.chests;

            Chest worldChestRand = FunctionsHolder.GetRandomFromArray(freeChests);

            if (ManagersHolder.instance.roomManager.defaultRoom.chestCreator.worldChests == null)
            {
                return;
            }

            ManagersHolder.instance.roomManager.defaultRoom.chestCreator.worldChests.
                ActivateChest(worldChestRand);
        }
    }

    void LoadTimer()
    {
        // Uses the same id, separator and suffix key that SaveTimer writes.
        var SavedMinutes = ES3.Load<double>(ManagersHolder.instance.chestManager.worldChestsId.ToString() + ManagersHolder.instance.chestManager.separator + "SavedTimer");

        timer = SavedMinutes;
    }

    void SaveTimer()
    {
        ES3.Save(ManagersHolder.instance.chestManager.worldChestsId.ToString() + ManagersHolder.instance.chestManager.separator + "SavedTimer", timer);
    }

    void ResetTimer()
    {
        ES3.DeleteFile("ZIZYKJoJo");
    }

    void OnAfterLostFocus()
    {
        CheckForSpawn();
    }

    void SetTimerOnStart()
    {
        // On the first run the timer is seeded with respawnTime and saved; later runs restore the
        // saved value.
        if (!ES3.KeyExists(ManagersHolder.instance.chestManager.worldChestsId.ToString() + ManagersHolder.instance.chestManager.separator + "SavedTimer", ES3Settings.defaultSettings))
        {
            timer = respawnTime;
            SaveTimer();
        }
        else
        {
            LoadTimer();
        }

        if (deltaTimeController != null)
        {
            // The Int32 cast truncates the timer, e.g. 12.9 becomes 12.
            deltaTimeController.StartCalculate(respawnTime, (Int32)timer);
            deltaTimeController.onAfterLostFocus += OnAfterLostFocus;
        }
    }

    int GetFreeChestsCount()
    {
        // Maximum minus current, e.g. 3 - 1 gives 2; the result is negative when the count exceeds
        // the cap.
        var freeChestsCount = ManagersHolder.instance.chestManager.maxActiveChests - currentActiveChestsCount;

        return freeChestsCount;
    }

    void CheckForSpawn()
    {
        if (chests.Length <= 0)
        {
            return;
        }

        var maxActiveChests = ManagersHolder.instance.chestManager.maxActiveChests;

        // Makes up to maxActiveChests attempts, each rechecking the cap, e.g. a cap of 3 gives
        // three random picks that may land on the same chest.
        for (int i = 0; i < maxActiveChests; i++)
        {
            ActivateRandomChest();
        }
    }

    IEnumerator TimerRoutine()
    {
        // Restarts itself after each wait instead of looping, so every pass is a fresh coroutine;
        // StopAllCoroutines on this component ends the cycle.
        yield return new WaitForSeconds(respawnTime);

        OnAfterLostFocus();

        StartCoroutine(TimerRoutine());
    }
}
