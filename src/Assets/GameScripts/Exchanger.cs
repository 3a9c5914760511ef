/*
 * Trades the player's source loot for result loot while the player stands at this point.
 * OnPlayerEnter starts DropRoutine, which takes up to preferDropAmount source items from the
 * inventory in batches. For each item, DropLoot spawns a pooled loot object that flies out along
 * dropCurve and shrinks, and then a result loot object that flies to the player. The routine and
 * these animation callbacks share collectedAmount: the shrink callback adds one, the flight
 * callback takes one away, and the routine waits on the count. When the player runs out of source
 * loot, DropLoot(0) settles the exchange at once. An optional limit counts the result value
 * granted through that path and fires onLimitReach once.
 */
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class Exchanger : MonoBehaviour
{
    [Header("Settings"),]
    public LootData.LootType sourceLootType;
    [FormerlySerializedAs("sourceValue")]
    public int sourceValue;
    [Space(5)]
    public LootData.LootType resultLootType;
    [FormerlySerializedAs("resultValue")]
    public int resultValue;

    [Header("UI"), Space(15)]
    public Image sourceImage;
    public TextMeshProUGUI sourceText;
    [Space(5)]
    public Image resultImage;
    public TextMeshProUGUI resultText;
    
    [Header("DropSettings"), Space(15)]
    public BezierCurve dropCurve;
    public float dropTime;
    public float dropDelay;
    
    public BezierCurve resultCurve;
    public float resultTime;
    
    public BezierCurve playerCollectCurve;
    public float playerCollectTime;
    
    [Space(5)]
    public int preferDropAmount;

    [Space(5)]
    public bool randomRotateOnResult;

    public bool collectAsQuestLoot;
    
    [Space(15), Header("Limit")]
    public string limitKey;
    public bool hasLimit;
    public int limitAmount;
    public UnityEvent onLimitReach;
    
    [Space(15), Header("Events")]
    public UnityEvent onStartWork;
    public UnityEvent onEndWork;
    
    [Space(15), Header("Debug")]
    public bool hasPlayer;
    public bool isDroping;
    public bool isExchanging;
    public bool isWorking;
    [Space(5)]
    public int dropedAmount;
    public int collectedAmount;
    public int neededAmount;
    [Space(5)]
    public bool isOnLimit;
    public int limitedAmount;
    
    private float timer;

    /// <summary>
    /// The inventory is looked up from the player collector singleton on every access.
    /// </summary>
    private LootContainer Inventory => PlayerLootCollector.instance.lootContainer;

    private void Start()
    {
        SetUI();

        LoadLimit();
    }

    /// <summary>
    /// Sprites come from LootController's data for each loot type, and the texts show the
    /// configured amounts.
    /// </summary>
    private void SetUI()
    {
        sourceImage.sprite = LootController.instance.GetLootData(sourceLootType).lootSprite;
        sourceText.text = sourceValue.ToString();
        
        resultImage.sprite = LootController.instance.GetLootData(resultLootType).lootSprite;
        resultText.text = resultValue.ToString();
    }

    private void LoadLimit()
    {
        if (!hasLimit) return;

        limitedAmount = 0;
    }

    private void SaveLimit()
    {
        if (!hasLimit) return;
    }

    private void CheckLimit()
    {
        // isOnLimit is not cleared anywhere here, so onLimitReach fires at most once.
        if (!hasLimit || isOnLimit) return;

        if (limitedAmount >= limitAmount)
        {
            isOnLimit = true;
            
            onLimitReach?.Invoke();
        }
    }

    private void AddToLimit(int amount)
    {
        if (hasLimit)
        {
            limitedAmount += amount;

            SaveLimit();
            CheckLimit();
            return;
        }
    }

    #region Target
    public void OnPlayerEnter()
    {
        // If the player re-enters while a routine is running, only hasPlayer is restored, and the
        // routine's paused timer resumes.
        if (isWorking) hasPlayer = true;
        // This reads as isWorking, or (hasLimit and isOnLimit), or no source loot. Any of these
        // stops a new routine from starting.
        if (isWorking || hasLimit && isOnLimit || Inventory.GetLootAmount(sourceLootType) == 0) return;

        SetIsWorking(true);
        
        if (!hasPlayer)
        {
            hasPlayer = true;
            StartCoroutine(DropRoutine());
        }
    }

    public void OnPlayerExit()
    {
        // Clearing hasPlayer pauses the timer in DropRoutine but does not stop the routine.
        if (hasPlayer)
        {
            hasPlayer = false;
        }
    }
    #endregion

    private IEnumerator DropRoutine()
    {
        // Worked example: preferDropAmount 5 with 3 items held. The first pass drops 3. On the
        // second pass the player holds 0, so amount is 0 and DropLoot(0) settles the rest at once.
        neededAmount = preferDropAmount;
        dropedAmount = 0;
        collectedAmount = 0;
        
        while (neededAmount > dropedAmount)
        {
            isDroping = true;

            var remainingAmount = neededAmount - dropedAmount;
            var playerOnLootAmount = (int)Inventory.GetLootAmount(sourceLootType);
            var amount = Mathf.Min(playerOnLootAmount, remainingAmount);
            // Setting dropedAmount to neededAmount makes this the last pass, and DropLoot(0) then
            // performs the instant exchange.
            if (amount == 0) dropedAmount = neededAmount;
            DropLoot(amount);
            
            // The count is reset after the drop, and the animation callbacks below then move it up
            // and down while this loop waits.
            collectedAmount = 0;

            while (collectedAmount < amount)
            {
                if (hasPlayer)
                {
                    // The timer only advances while the player is present. With dropDelay 0.2 and
                    // amount 3, the inventory is checked after 0.6 seconds of presence.
                    if (timer > dropDelay * amount)
                    {
                        var itemNeedsForRemove = Inventory.GetLootAmount(sourceLootType) == 0;

                        if (itemNeedsForRemove)
                        {
                            // With no source loot left, DropLoot(0) sets collectedAmount to
                            // neededAmount, and amount is never larger, so the wait loop ends.
                            dropedAmount = neededAmount;
                            DropLoot(0);
                        }
                        else yield return null;
                    }
                    else
                    {
                        yield return null;
                        timer += Time.deltaTime;
                    }
                }
                else
                {
                    yield return null;
                }
            }

            // Clamping keeps dropedAmount from passing neededAmount, so the outer loop ends
            // exactly at the target.
            dropedAmount = Mathf.Min(dropedAmount + amount, neededAmount);
            
            isDroping = false;
        }
        
        isExchanging = true;

        yield return ExchangeRoutine();
        
        SetIsWorking(false);
    }

    private IEnumerator ExchangeRoutine()
    {
        // The wait ends once dropedAmount equals collectedAmount, and callbacks still running can
        // change collectedAmount in the meantime.
        collectedAmount = neededAmount;
        
        while (dropedAmount != collectedAmount)
        {
            yield return null;
        }
    }

    private void SetIsWorking(bool value)
    {
        isWorking = value;

        if (isWorking)
        {
            onStartWork?.Invoke();
        }
        else
        {
            onEndWork?.Invoke();
        }
    }

    private void DropLoot(int count)
    {
        // Resetting the timer makes DropRoutine's wait count from this drop.
        timer = 0;
        
        if (count == 0)
        {
            collectedAmount = neededAmount;

            // The whole remaining source stack is withdrawn, and one resultValue of result loot is
            // granted however much was withdrawn, even zero.
            Inventory.WithdrawLoot(sourceLootType, Inventory.GetLootAmount(sourceLootType));
            Inventory.AddLoot(resultLootType, (ulong)resultValue);
            AddToLimit(resultValue);
        }
        else
        {
            // Source loot is withdrawn all at once, before any of the drop animations play.
            Inventory.WithdrawLoot(sourceLootType, (ulong)count);

            for (var i = 0; i < count; i++)
            {
                var loot = LootPoolManager.LootPool.Spawn(sourceLootType, transform.position, Quaternion.identity);

                loot.transform.FakeObjectSetRadius(0.25f);
                
                // The shrink lasts dropDelay, and when it completes it despawns the source object
                // and adds one to collectedAmount.
                loot.transform.FakeObjectDescale(dropDelay, false, false, () =>
                {
                    LootPoolManager.LootPool.Despawn(loot);
                    
                    ++collectedAmount;
                });
                
                loot.SetIsInteractable(false);
                loot.SetHasOnFloorAnimation(false);

                // The landing point is random within 2 units on X and Z, and the closures below
                // capture it for each item.
                var targetPos = transform.position + new Vector3(Random.Range(-2f, 2f), 0, Random.Range(-2f, 2f));
                var dropTime = this.dropTime + Random.Range(-0.3f, 0.3f);
                // Only the first item of a batch vibrates and flies with CollectCallBack, which
                // adds its result to the inventory. Later items play the Gold sound and despawn
                // without an inventory add.
                var isFirst = i == 0;

                void ExchangeRoutineCallBack(LootData.LootType lootType, int amount)
                {
                    --collectedAmount;
                    
                    var lootForResult = LootPoolManager.LootPool.Spawn(resultLootType, targetPos, Quaternion.identity);
                    lootForResult.SetAmount(resultValue);

                    // For quest loot, the source object flies to the player, adds lootForResult to
                    // the inventory on arrival and then despawns itself.
                    if (loot.lootSettings.isQuestLoot || collectAsQuestLoot)
                    {
                        loot.transform.FakeObjectFlyBezier(playerCollectCurve, playerCollectTime, HelpHandler.PlayerTransform, () =>
                        {
                            loot.transform.position = transform.position;
                            LootPoolManager.AddLootToInventory(lootForResult);
                            
                            LootPoolManager.LootPool.Despawn(loot);
                        }, null);
                    }
                    else
                    {
                        void CollectCallBack(LootData.LootType lootType, int amount)
                        {
                            LootPoolManager.AddLootToInventory(lootForResult);

                            LootPoolManager.LootPool.Despawn(lootForResult);
                        }
                        
                        if (randomRotateOnResult)
                        {
                            lootForResult.transform.FakeObjectFlyRotate(resultTime, Vector3.up, Random.Range(360, 2 * 360), 2);
                        }
                        
                        var clip = VibrationsEditorController.VibrationClips.Find(x => x.name == "LootCollect");

                        if (isFirst)
                        {
                            HelpHandler.VibrationPlayer(clip);
                            
                            lootForResult.transform.FakeObjectFlyBezier(resultCurve, resultTime, PlayerLootCollector.instance.collectTransform, () => { }, CollectCallBack);
                        }
                        else
                        {
                            lootForResult.transform.FakeObjectFlyBezier(resultCurve, resultTime, PlayerLootCollector.instance.collectTransform, () =>
                            {
                                SoundController.instance.GetByName("Gold").play();
                                
                                LootPoolManager.LootPool.Despawn(lootForResult);
                            }, null);
                        }
                    }
                }

                // When the drop flight completes, the object is added to LootLoaders.
                // ExchangeRoutineCallBack, passed as the second callback, is what spawns this
                // item's result.
                loot.transform.FakeObjectFlyBezier(dropCurve, dropTime, targetPos, () => { LootPoolManager.LootLoaders.Add(loot); }, ExchangeRoutineCallBack);
            }
        }
    }

    private void PlayerCollectLoot()
    {

    }
}
