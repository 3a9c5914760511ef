/*
 * Tracks one upgrade's level, stored in PlayerPrefs under key, and its price, taken from prices by
 * level. It decides whether the upgrade can be bought from the player's loot of lootType and the
 * current world's level cap for weaponType. Init loads all this, subscribes so the button
 * refreshes on every loot change, and raises onInit. Buying withdraws loot, raises the level,
 * reruns the same checks and raises onUpgrade.
 */
using UltEvents;
using UnityEngine;
using UnityEngine.Events;

public class Upgrade : MonoBehaviour
{
    public string key;
    [Header("PriceSettings")]
    [Space(15)]
    public ulong[] prices;
    [Header("UI")]
    [Space(15)]
    public UpgradeButton upgradeButton;
    [Header("WeaponData")]
    [Space(15)]
    public WeaponData.WeaponType weaponType;
    public LootData.LootType lootType;
    [Header("Data")]
    [Space(15)]
    public int level;
    public ulong currentPrice;
    public bool canBuy;
    public bool isLastUpgrade;
    public bool isStageMaxLevel;
    [Header("Events")]
    [Space(15)]
    public UnityEvent<WeaponData.WeaponType, int> onInit;
    public UnityEvent<WeaponData.WeaponType, int> onUpgrade;

    public void Init()
    {
        LoadLevel();
        UpdateLast();
        UpdatePrice();
        CheckStageMaxLevel();
        CheckActiveButton();
        PlayerLootCollector.instance.lootContainer.onLootChanged += LootContainer_onLootChanged;
        onInit.Invoke(weaponType, level);
    }
    private void LootContainer_onLootChanged(LootContainerData obj, bool saved)
    {
        CheckActiveButton();
    }
    public void OnUIOpen()
    {
        CheckStageMaxLevel();
        CheckActiveButton();
    }
    private void LoadLevel()
    {
        level = PlayerPrefs.GetInt(key, 0);
    }
    public void SaveLevel()
    {
        PlayerPrefs.SetInt(key, level);
    }
    private void UpdateLast()
    {
        // A level equal to prices.Length means every price has been paid: with three prices,
        // levels 0 to 2 can be bought and level 3 is the last.
        isLastUpgrade = level >= prices.Length;
    }
    private void UpdatePrice()
    {
        // UpdateLast must run first; when the upgrade is last, currentPrice keeps its old value,
        // so prices[level] is never read out of range.
        if (!isLastUpgrade) currentPrice = prices[level];
    }
    private void CheckActiveButton()
    {
        canBuy = !isLastUpgrade && !isStageMaxLevel && PlayerLootCollector.instance.lootContainer.GetLootData(lootType).amount >= currentPrice;
        SetButtonData();
        UpdateHelpArrows();
    }
    private void CheckStageMaxLevel()
    {
        UpgradeLimitSettings limit = System.Array.Find(LevelController.instance.currentWorld.upgradeLimitSettings, l => l.weaponType == weaponType);
        // A world limit with maxLvl 2 blocks buying once the level reaches 2, even if more prices
        // remain.
        isStageMaxLevel = level >= limit.maxLvl;
    }
    private void SetButtonData()
    {
        upgradeButton.SetData(currentPrice, canBuy, isLastUpgrade);
    }
    private void UpdateHelpArrows()
    {
        upgradeButton.helpArrows.SetActiveArrows(canBuy);
    }
    public void BuyUpgrade()
    {
        if (!canBuy) return;
        PlayerLootCollector.instance.lootContainer.WithdrawLoot(lootType, currentPrice);
        TestBuyUpgrade();
    }
    public void TestBuyUpgrade()
    {
        level++;
        SaveLevel();
        UpdateLast();
        UpdatePrice();
        CheckStageMaxLevel();
        CheckActiveButton();
        onUpgrade.Invoke(weaponType, level);
    }
}
