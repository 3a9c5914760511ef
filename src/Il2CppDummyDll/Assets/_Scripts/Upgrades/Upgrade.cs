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

    }
    private void LootContainer_onLootChanged(LootContainerData obj, bool saved)
    {
    }
    public void OnUIOpen()
    {
        
    }
    private void LoadLevel()
    {
        
    }
    public void SaveLevel()
    {
        
    }
    private void UpdateLast()
    {
        
    }
    private void UpdatePrice()
    {
        
    }
    private void CheckActiveButton()
    {
        
    }
    private void CheckStageMaxLevel()
    {

    }
    private void SetButtonData()
    {
        
    }
    private void UpdateHelpArrows()
    {
        
    }
    public void BuyUpgrade()
    {

    }
    public void TestBuyUpgrade()
    {

    }
}
