using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ExchangeTests
{
    const LootData.LootType Brick = LootData.LootType.Brick_1, Coin = LootData.LootType.Coin_1;

    static T Make<T>(Transform parent = null) where T : Component
    {
        var go = new GameObject(typeof(T).Name);
        go.transform.SetParent(parent);
        return go.AddComponent<T>();
    }

    static LootData Data(LootData.LootType type)
    {
        var loot = Make<Loot>();
        loot.lootType = type;
        loot.amount = 1;
        loot.rotatorDropArea = Make<Rotator>(loot.transform);
        loot.rotatorEnemyDrop = Make<Rotator>(loot.transform);
        loot.colliderObj = Make<SphereCollider>(loot.transform).gameObject;
        loot.gameObject.SetActive(false);
        return new LootData { lootType = type, loot = loot, lootSprite = new Sprite() };
    }

    static BezierCurve Curve() => new BezierCurve { bezierPoints = new[] {
        new BezierCurve.BezierPoint { p1 = Vector3.up }, new BezierCurve.BezierPoint { p1 = Vector3.down } } };

    static (Exchanger, LootContainer, AudioSource) Scene(ulong bricks, int prefer)
    {
        Make<LootController>().lootDatas = new[] { Data(Brick), Data(Coin) };
        var collector = Make<PlayerLootCollector>();
        collector.transform.position = new Vector3(0, 0, 10);
        collector.collectTransform = collector.transform;
        collector.lootContainer = Make<LootContainer>();
        collector.lootContainer.AddLoot(Brick, bricks);
        Make<VibrationsEditorController>().clips.Add(new VibrationsEditorController.VibrationClip { name = "LootCollect", type = iOSHapticFeedback.iOSFeedbackType.ImpactLight });
        var gold = new SoundController.SoundClip { name = "Gold", source = Make<AudioSource>() };
        Make<SoundController>().sounds = new[] { gold };
        var ex = Make<Exchanger>();
        (ex.sourceImage, ex.resultImage) = (Make<Image>(), Make<Image>());
        (ex.sourceText, ex.resultText) = (Make<TextMeshProUGUI>(), Make<TextMeshProUGUI>());
        (ex.sourceLootType, ex.souceValuel, ex.resultLootType, ex.resultValuel) = (Brick, 3, Coin, 2);
        (ex.dropCurve, ex.resultCurve, ex.dropTime, ex.dropDelay, ex.resultTime) = (Curve(), Curve(), 0.6f, 0.2f, 0.5f);
        ex.preferDropAmount = prefer;
        return (ex, collector.lootContainer, gold.source);
    }

    [Fact]
    public void ExchangerSendsSourceOutAndResultBack()
    {
        Host.Reset();
        var (ex, inventory, gold) = Scene(5, 3);
        int started = 0, ended = 0;
        ex.onStartWork.AddListener(() => started++);
        ex.onEndWork.AddListener(() => ended++);
        Host.RunFrames(1);
        Assert.Equal(LootController.instance.GetLootData(Coin).lootSprite, ex.resultImage.sprite);
        Assert.Equal(("3", "2"), (ex.sourceText.text, ex.resultText.text));

        ex.OnPlayerEnter();
        Host.RunSeconds(0.15f);
        var flying = Host.Objects.Where(g => g.activeSelf && g.GetComponent<Loot>()?.lootType == Brick).ToList();
        Assert.Equal(3, flying.Count);
        Assert.All(flying, g => Assert.NotEqual(Vector3.zero, g.transform.position));
        Assert.Equal(2ul, inventory.GetLootAmount(Brick));

        Host.RunSeconds(2f);
        Assert.Empty(Host.Errors);
        Assert.Equal(2ul, inventory.GetLootAmount(Coin));
        Assert.Equal((1, 1), (started, ended));
        Assert.Equal(2, gold.playCount);
        Assert.Equal(iOSHapticFeedback.iOSFeedbackType.ImpactLight, iOSHapticFeedback.Instance.LastFeedback);
    }

    [Fact]
    public void RemainderConvertsAndLimitStopsWorkOnce()
    {
        Host.Reset();
        var (ex, inventory, _) = Scene(2, 3);
        (ex.hasLimit, ex.limitAmount) = (true, 2);
        int started = 0, limits = 0;
        ex.onStartWork.AddListener(() => started++);
        ex.onLimitReach.AddListener(() => limits++);
        Host.RunFrames(1);
        ex.OnPlayerEnter();
        Host.RunSeconds(2f);
        Assert.Equal(0ul, inventory.GetLootAmount(Brick));
        Assert.Equal(4ul, inventory.GetLootAmount(Coin));
        Assert.Equal((1, true), (limits, ex.isOnLimit));

        ex.OnPlayerExit();
        inventory.AddLoot(Brick, 3);
        ex.OnPlayerEnter();
        Host.RunSeconds(2f);
        Assert.Empty(Host.Errors);
        Assert.Equal((3ul, 1, 1), (inventory.GetLootAmount(Brick), started, limits));
    }

    static LootDropArea Area(int i)
    {
        var area = Make<ReqLootVisual>().gameObject.AddComponent<LootDropArea>();
        area.customInit = true;
        area.key = "area" + i;
        area.reqLootDatas = new[] { new LootDropArea.ReqLootData { lootType = Brick, reqAmount = 4, key = "b" } };
        return area;
    }

    [Fact]
    public void LineExchangerLoadsStepMovesOnFinishesAndLimits()
    {
        Host.Reset();
        PlayerPrefs.SetInt("linestep", 1);
        var areas = new[] { Area(0), Area(1), Area(2) };
        var line = Make<LineExchanger>();
        (line.key, line.lineObj, line.hasLimit, line.limitAmount) = ("line", new GameObject("Line"), true, 2);
        line.lineExchangeStedDatas = areas.Select(a => new LineExchangeStedData { lootDropArea = a }).ToArray();
        int finished = 0, collected = 0, limits = 0;
        line.onFinished.AddListener(() => finished++);
        line.onLootCollected.AddListener(() => collected++);
        line.onLimitReach.AddListener(() => limits++);
        bool[] Active() => areas.Select(a => a.gameObject.activeSelf).ToArray();

        Host.RunFrames(1);
        Assert.Equal(new[] { 4, 0 }, areas.Take(2).Select(a => a.reqLootDatas[0].currAmount));
        Assert.Equal(new[] { false, true, false }, Active());

        line.CompleteStep(2);
        Assert.Equal((2, true), (PlayerPrefs.GetInt("linestep"), line.isOnLastStep));
        Assert.Equal(new[] { false, false, true }, Active());
        line.CompleteStep(3);
        Assert.Equal((true, 1), (line.isFinished, finished));
        Assert.Equal(new[] { false, false, false }, Active());

        for (var i = 0; i < 3; i++) line.OnLootCollected();
        Assert.Empty(Host.Errors);
        Assert.Equal((3, 1), (collected, limits));
    }
}
