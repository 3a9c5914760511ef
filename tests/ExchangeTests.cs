/*
 * Checks the exchangers that turn bricks from the player's loot container into coins. Bricks fly
 * off, coins come back after a delay, limits are optional, and the player's presence decides when
 * work goes on; a line exchanger also saves its step under its key. Scene builds a shared setup:
 * both loot types, a collector holding the given bricks, a haptic clip, a Gold sound, and an
 * exchanger that asks 3 bricks for 2 coins. The tests then step time and read the container, the
 * events and the flags.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Mk;

public class ExchangeTests
{
    static LootData Data(LootData.LootType type)
    {
        var loot = MakeLoot(type);
        // The loot made here is kept inactive as the template for its type.
        loot.gameObject.SetActive(false);
        return new LootData { lootType = type, loot = loot, lootSprite = new Sprite() };
    }

    static (Exchanger, LootContainer, AudioSource) Scene(ulong bricks)
    {
        Make<LootController>().lootDatas = new[] { Data(Brick), Data(Coin) };
        Make<LootDropController>();
        var collector = Make<PlayerLootCollector>();
        collector.collectTransform = collector.transform;
        (collector.lootContainer = Make<LootContainer>()).AddLoot(Brick, bricks);
        Make<VibrationsEditorController>().clips.Add(new() { name = "LootCollect", type = iOSHapticFeedback.iOSFeedbackType.ImpactLight });
        var gold = new SoundController.SoundClip { name = "Gold", source = Make<AudioSource>() };
        Make<SoundController>().sounds = new[] { gold };
        var ex = Make<Exchanger>();
        (ex.sourceImage, ex.resultImage, ex.sourceText, ex.resultText) = (Make<Image>(), Make<Image>(), Make<TextMeshProUGUI>(), Make<TextMeshProUGUI>());
        (ex.sourceLootType, ex.sourceValue, ex.resultLootType, ex.resultValue, ex.preferDropAmount) = (Brick, 3, Coin, 2, 3);
        (ex.dropCurve, ex.resultCurve, ex.dropTime, ex.dropDelay, ex.resultTime) = (Curve(1), Curve(1), 0.6f, 0.2f, 0.5f);
        // The returned audio source is the one behind the Gold sound, so tests can count how often
        // it played.
        return (ex, collector.lootContainer, gold.source);
    }

    [Fact]
    public void Exchange()
    {
        Host.Reset();
        var (ex, inventory, gold) = Scene(5);
        int started = 0, ended = 0;
        ex.onStartWork.AddListener(() => started++);
        ex.onEndWork.AddListener(() => ended++);
        Host.RunFrames(1);
        // On the first frame the exchanger shows the coin sprite and the amounts 3 and 2.
        Assert.Equal(LootController.instance.GetLootData(Coin).lootSprite, ex.resultImage.sprite);
        Assert.Equal(("3", "2"), (ex.sourceText.text, ex.resultText.text));

        ex.OnPlayerEnter();
        // After 0.15 seconds three bricks are in flight away from the origin, and the container
        // already holds 5 - 3 = 2.
        Host.RunSeconds(0.15f);
        var flying = Host.Objects.Where(g => g.activeSelf && g.GetComponent<Loot>()?.lootType == Brick).ToList();
        Assert.Equal(3, flying.Count);
        Assert.All(flying, g => Assert.NotEqual(Vector3.zero, g.transform.position));
        Assert.Equal(2ul, inventory.GetLootAmount(Brick));

        Host.RunSeconds(2f);
        Assert.Empty(Host.Errors);
        // The 3 bricks came back as 2 coins. The work started and ended once, the Gold sound
        // played twice, and the last haptic is ImpactLight from the LootCollect clip.
        Assert.Equal((2ul, 1, 1, 2), (inventory.GetLootAmount(Coin), started, ended, gold.playCount));
        Assert.Equal(iOSHapticFeedback.iOSFeedbackType.ImpactLight, iOSHapticFeedback.Instance.LastFeedback);
    }

    [Fact]
    public void ExchangeRemainderAndLimit()
    {
        Host.Reset();
        var (ex, inventory, _) = Scene(0);
        (ex.hasLimit, ex.limitAmount) = (true, 2);
        int started = 0, ended = 0, limits = 0;
        ex.onStartWork.AddListener(() => started++);
        ex.onEndWork.AddListener(() => ended++);
        ex.onLimitReach.AddListener(() => limits++);
        Host.RunFrames(1);
        ex.OnPlayerEnter();
        // With no bricks, entering does nothing: no coins, no start, and the exchanger is not
        // working.
        Host.RunSeconds(2f);
        Assert.Equal((0ul, 0, 0, false), (inventory.GetLootAmount(Coin), started, ended, ex.isWorking));

        ex.OnPlayerExit();
        inventory.AddLoot(Brick, 2);
        ex.OnPlayerEnter();
        Host.RunSeconds(2f);
        // The two added bricks end up as 4 coins, and the limit of 2 is then reached once.
        Assert.Equal((0ul, 4ul, 1, true), (inventory.GetLootAmount(Brick), inventory.GetLootAmount(Coin), limits, ex.isOnLimit));

        ex.OnPlayerExit();
        inventory.AddLoot(Brick, 3);
        ex.OnPlayerEnter();
        Host.RunSeconds(2f);
        Assert.Empty(Host.Errors);
        // Past the limit, entering again takes none of the 3 new bricks and starts no second run.
        Assert.Equal((3ul, 1, 1), (inventory.GetLootAmount(Brick), started, limits));
    }

    [Fact]
    public void ExchangeEndsWhenLootRunsOutAndWaitsForThePlayer()
    {
        Host.Reset();
        var (ex, inventory, _) = Scene(1);
        (ex.dropDelay, ex.dropTime) = (1f, 0.6f); // each brick lands before it is gone
        Host.RunFrames(1);
        ex.OnPlayerEnter();
        Host.RunSeconds(3f);
        // A single brick still yields 4 coins, and the exchanger stops once the bricks are gone.
        Assert.Equal((4ul, false), (inventory.GetLootAmount(Coin), ex.isWorking));

        ex.OnPlayerExit();
        inventory.AddLoot(Brick, 1);
        ex.OnPlayerEnter();
        // Leaving right after entering with a brick must not cancel the run, which stays working
        // while the player is away.
        ex.OnPlayerExit();
        Host.RunSeconds(3f);
        Assert.True(ex.isWorking);
        ex.OnPlayerEnter();
        // Only once the player is back does the run finish, bringing the coins to 8 and stopping.
        Host.RunSeconds(3f);
        Assert.Empty(Host.Errors);
        Assert.Equal((8ul, false), (inventory.GetLootAmount(Coin), ex.isWorking));
    }

    [Fact]
    public void LineExchange()
    {
        Host.Reset();
        // The saved step 1 is read on start: earlier areas count as filled and only area 1 is
        // active.
        PlayerPrefs.SetInt("linestep", 1);
        var areas = Enumerable.Range(0, 3).Select(_ => Make<ReqLootVisual>().gameObject.AddComponent<LootDropArea>()).ToArray();
        foreach (var a in areas) a.reqLootDatas = new[] { new LootDropArea.ReqLootData { reqAmount = 4 } };
        var line = Make<LineExchanger>();
        (line.key, line.lineObj, line.hasLimit, line.limitAmount) = ("line", new GameObject(), true, 2);
        line.lineExchangeStedDatas = areas.Select(a => new LineExchangeStedData { lootDropArea = a }).ToArray();
        int finished = 0, collected = 0, limits = 0;
        line.onFinished.AddListener(() => finished++);
        line.onLootCollected.AddListener(() => collected++);
        line.onLimitReach.AddListener(() => limits++);
        bool[] Active() => areas.Select(a => a.gameObject.activeSelf).ToArray();

        Host.RunFrames(1);
        // The first area shows its full 4 and the current area shows 0.
        Assert.Equal(new[] { 4, 0 }, areas.Take(2).Select(a => a.reqLootDatas[0].currAmount));
        Assert.Equal(new[] { false, true, false }, Active());

        line.CompleteStep(2);
        // Completing step 2 saves it under linestep and leaves only the last area shown.
        Assert.Equal((2, true), (PlayerPrefs.GetInt("linestep"), line.isOnLastStep));
        Assert.Equal(new[] { false, false, true }, Active());
        line.CompleteStep(3);
        // Step 3 finishes the line once and hides every area.
        Assert.Equal((true, 1), (line.isFinished, finished));
        Assert.Equal(new[] { false, false, false }, Active());

        for (var i = 0; i < 3; i++) line.OnLootCollected();
        Assert.Empty(Host.Errors);
        // Each collection fires onLootCollected, and the limit event fires once for the limit of
        // 2.
        Assert.Equal((3, 1), (collected, limits));
    }
}
