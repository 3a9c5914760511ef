/*
 * Keeps sound, vibration and skin data in PlayerPrefs. Load rebuilds data from the stored keys,
 * sets isLoaded and runs the onDataLoad subscribers once; Write stores the same keys back and
 * saves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Save
{
    public static SaveData data = new SaveData();
    public static bool isLoaded;
    public static event Action onDataLoad;

    public static void Load()
    {
        data = new SaveData
        {
            isSoundOn = PlayerPrefs.GetInt("isSoundOn", 1) == 1,
            isVibroOn = PlayerPrefs.GetInt("isVibroOn", 1) == 1,
            skins = ulong.Parse(PlayerPrefs.GetString("skins", "0")),
        };
        string statuses = PlayerPrefs.GetString("skinsStatus", "");
        // The statuses are stored comma-joined, so "2,0,1" becomes [2, 0, 1]; with nothing stored
        // the list stays empty.
        if (statuses.Length > 0) data.skinsStatus = statuses.Split(',').Select(int.Parse).ToList();
        isLoaded = true;
        onDataLoad?.Invoke();
        // Emptied after firing, so a later Load does not call these subscribers again and code
        // that starts after loading checks isLoaded instead.
        onDataLoad = null;
    }

    public static void Write()
    {
        PlayerPrefs.SetInt("isSoundOn", data.isSoundOn ? 1 : 0);
        PlayerPrefs.SetInt("isVibroOn", data.isVibroOn ? 1 : 0);
        PlayerPrefs.SetString("skins", data.skins.ToString());
        PlayerPrefs.SetString("skinsStatus", string.Join(",", data.skinsStatus));
        PlayerPrefs.Save();
    }

    public class SaveData
    {
        public bool isSoundOn = true;
        public bool isVibroOn = true;
        public ulong skins;
        public List<int> skinsStatus = new List<int>();
    }
}
