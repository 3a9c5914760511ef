/*
 * Shows the selected skin and fills the skin buttons from saved data, waiting for Save to load
 * when needed. The current skin is the first status equal to 2.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkinsController : MonoBehaviour
{
    public List<GameObject> skins;
    public List<ulong> prices;
    public List<string> stats;
    public SkinButton[] skinButtons;
    public int currSkinID;

    public static SkinsController instance;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        if (Save.isLoaded) LoadSkins();
        else Save.onDataLoad += LoadSkins;
    }

    private void LoadSkins()
    {
        while (Save.data.skinsStatus.Count < skins.Count)
        {
            // Only an empty list gets a 2 first: three skins and no saved list give [2, 0, 0].
            Save.data.skinsStatus.Add(Save.data.skinsStatus.Count == 0 ? 2 : 0);
        }
        // IndexOf gives -1 when no status is 2, so Max falls back to skin 0.
        currSkinID = Mathf.Max(0, Save.data.skinsStatus.IndexOf(2));
        UpdateButtons();
    }

    public void UpdateButtons()
    {
        for (int i = 0; i < skins.Count; i++)
        {
            skins[i].SetActive(i == currSkinID);
        }
        foreach (SkinButton button in skinButtons)
        {
            int id = button.skinID;
            // Each button gets its price, whether the saved skins value covers it, owned (status
            // above 0 or selected), selected, and its stats text.
            button.SetData(prices[id], Save.data.skins >= prices[id], Save.data.skinsStatus[id] > 0 || id == currSkinID, id == currSkinID, stats[id]);
        }
    }
}
