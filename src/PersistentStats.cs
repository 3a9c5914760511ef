/*
 * A static stats record: the level loot list and HP bonus live only in memory, while bonusValue
 * reads and writes PlayerPrefs on each access.
 */
using System.Collections.Generic;
using UnityEngine;

public static class PersistentStats
{
    public static StatsData data = new StatsData();

    public class StatsData
    {
        public List<SavedLootData> currLevelLoot = new List<SavedLootData>();

        public int restoreHpPercentageBonus;

        public int bonusValue {
            get => PlayerPrefs.GetInt("bonusValue", 0);
            set => PlayerPrefs.SetInt("bonusValue", value);
        }
    }
}
