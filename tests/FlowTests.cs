using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Xunit;

public class FlowTests
{
    static T Make<T>(string name = "obj") where T : Component => new GameObject(name).AddComponent<T>();

    static T Fill<T>(T c) where T : Component
    {
        foreach (var f in typeof(T).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance))
            if (f.FieldType == typeof(GameObject)) f.SetValue(c, new GameObject(f.Name));
            else if (f.FieldType == typeof(Sprite)) f.SetValue(c, new Sprite { name = f.Name });
            else if (f.FieldType.IsSubclassOf(typeof(Component))) f.SetValue(c, new GameObject(f.Name).AddComponent(f.FieldType));
        return c;
    }

    static ManagersHolder MakeManagers(int maxActive)
    {
        var m = Make<ManagersHolder>("Managers");
        m.audioManager = Make<AudioManager>();
        m.audioManager.clips = new[] { new AudioClip(), new AudioClip { length = 1f } };
        m.goPool = Make<ZzzObjectPoolManager>();
        m.goPool.pools = new[] { ZzzObjectPoolManager.ObjectPoolingType.Coin, ZzzObjectPoolManager.ObjectPoolingType.Gem }
            .Select(t => new ZzzObjectPoolManager.ObjectPool { type = t, prefab = Make<InventoryItem>(t.ToString()).gameObject }).ToArray();
        m.chestManager = Make<ChestManager>();
        m.chestManager.worldChestsId = "W";
        m.chestManager.maxActiveChests = maxActive;
        m.questsManager = Make<QuestsController>();
        return m;
    }

    static Chest MakeChest(Room room)
    {
        var c = Make<Chest>("Chest");
        c.dropTransform = c.transform;
        c.chestBody = new GameObject("Body");
        c.actionAreaBody = new GameObject("Area");
        c.chestBody.SetActive(false);
        c.roomOwner = room;
        c.onActivate = new UnityEngine.Events.UnityEvent();
        c.dropLootDatas = new[] { new DropLootData { lootType = LootData.LootType.Coin_1, amount = 2 } };
        c.dropLootSettings = new DropLootSettings { minDropLootCount = 3, dropLoots = new DropLootSettings.DropLoots {
            objects = new[] { new GameObject("Obj") }, objectPoolType = ZzzObjectPoolManager.ObjectPoolingType.Coin,
            objectList = new() { ZzzObjectPoolManager.ObjectPoolingType.Gem } } };
        return c;
    }

    static WorldChests MakeWorldChests(ManagersHolder m, int count, Room room)
    {
        var w = Make<WorldChests>("WorldChests");
        w.respawnTime = 300f;
        w.chests = Enumerable.Range(0, count).Select(i => MakeChest(room)).ToArray();
        w.deltaTimeController = Make<DeltaTimeController>();
        w.deltaTimeController.key = "chestsTime";
        m.timeChestManager = w;
        return w;
    }

    [Fact]
    public void Chests()
    {
        Host.Reset();
        var m = MakeManagers(2);
        var room = Make<Room>("Room_1");
        room.chestCreator = Make<World>();
        m.roomManager = Make<RoomsController>();
        m.roomManager.defaultRoom = room;
        m.roomManager.rooms = Make<Rooms>();
        m.roomManager.rooms.roomsArray = new Room[0];
        var w = room.chestCreator.worldChests = MakeWorldChests(m, 5, room);
        room.chestCreator.Init();
        Host.RunSeconds(1f);
        Assert.Empty(Host.Errors);
        Assert.All(w.chests, c => Assert.Equal(Vector3.one, c.chestBody.transform.localScale));
        int active = w.chests.Count(c => c.isActivated);
        Assert.InRange(active, 1, 2);
        Assert.Equal(300d, ES3.Load<double>("W_SavedTimer"));

        ES3.Save("W_SavedTimer", 120d);
        PlayerPrefs.SetString("chestsTime", System.DateTime.UtcNow.AddSeconds(-20).Ticks.ToString());
        var w2 = MakeWorldChests(m, 1, room);
        w2.Init();
        Host.RunSeconds(5f);
        Assert.Equal(120d, w2.timer);
        Assert.InRange(w2.deltaTimeController.deltaTime, 94f, 96f);
    }

    [Fact]
    public void ChestsOpenWithRoomAndQuest()
    {
        Host.Reset();
        var m = MakeManagers(2);
        var room = Make<Room>("Room_1");
        var w = MakeWorldChests(m, 3, room);
        w.chests[1].reqQuest = Make<Quest>();
        w.chests[2].roomOwner = Make<Room>("Room_2");
        w.ActivateChestOnRoomOpen(room);
        Host.RunFrames(1);
        Assert.Empty(Host.Errors);
        var items = m.goPool.pools.SelectMany(p => p.objects).Select(o => o.GetComponent<InventoryItem>()).ToList();
        Assert.Equal(new[] { 1, 2 }, m.goPool.pools.Select(p => p.objects.Count).Reverse());
        Assert.All(items, i => Assert.Equal(2, i.dropLootData.amount));
        Assert.True(w.chests[0].dropLootSettings.dropped);
        Assert.False(w.chests[1].dropLootSettings.dropped || w.chests[2].dropLootSettings.dropped);
    }

    [Fact]
    public void GameFlow()
    {
        foreach (var version in new[] { "0.9", "1.0" })
        {
            Host.Reset();
            PlayerPrefs.SetString("SavedVersion", version);
            PlayerPrefs.SetInt("CurrentLvl", 1);
            var game = Make<SaveAndLoad>("Game").gameObject.AddComponent<GameController>();
            game.loadingMenu = new GameObject("Loading");
            Host.RunFrames(1);
            Assert.True(game.loadingMenu.activeSelf);
            Host.RunFrames(6);
            Assert.False(game.loadingMenu.activeSelf);
            Assert.True(Save.isLoaded && game.started);
            Assert.Equal(version == "1.0", PlayerPrefs.HasKey("CurrentLvl"));
            Assert.Equal("1.0", PlayerPrefs.GetString("SavedVersion", ""));
        }
        var level = Make<Initer>("Level");
        level.worlds = new[] { Make<World>(), Make<World>() };
        level.upgrades = new Upgrade[0];
        var lc = level.gameObject.AddComponent<LevelController>();
        lc.worldsCount = 2;
        Host.RunFrames(1);
        Assert.Equal(level.worlds[1], lc.currentWorld);
        Assert.False(level.worlds[0].gameObject.activeSelf);
        lc.AddLvl();
        Assert.Equal(0, PlayerPrefs.GetInt("CurrentLvl"));
        GameController.instance.Leave();
        Assert.Equal("MainMenu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void SettingsKeptOverRestart()
    {
        Host.Reset();
        for (int start = 0; start < 2; start++)
        {
            Save.Load();
            var s = Fill(Make<SettingsController>());
            Host.RunFrames(1);
            Assert.Equal(start == 0, s.isSoundEnabled);
            Assert.True(s.isVibroEnabled);
            if (start == 0) s.SwitchSoundSettings();
            Assert.Equal(s.dSoundSprite, s.soundButtonImage.sprite);
        }
        Assert.Equal(0f, AudioListener.volume);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void Skins()
    {
        Host.Reset();
        Save.Load();
        Save.data.skins = 50;
        var sc = Make<SkinsController>();
        sc.skins = new() { new GameObject(), new GameObject(), new GameObject() };
        sc.prices = new() { 0, 40, 100 };
        sc.stats = new() { "a", "b", "c" };
        sc.skinButtons = new[] { 0, 1, 2 }.Select(i => Fill(Make<SkinButton>())).ToArray();
        foreach (var b in sc.skinButtons) { b.skinID = System.Array.IndexOf(sc.skinButtons, b); b.upgradeButton.image = Make<Image>(); }
        Host.RunFrames(1);
        Assert.True(sc.skinButtons[0].selectedObj.activeSelf);
        Assert.True(sc.skinButtons[1].upgradeButton.interactable);
        Assert.False(sc.skinButtons[2].upgradeButton.interactable);
        sc.skinButtons[2].Equip();
        Assert.Equal(0, sc.currSkinID);
        sc.skinButtons[1].Equip();
        Save.Load();
        Assert.Equal(new[] { 1, 2, 0 }, Save.data.skinsStatus);
        Assert.True(sc.skinButtons[1].selectedObj.activeSelf && sc.skins[1].activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void Upgrades()
    {
        Host.Reset();
        var loot = Make<PlayerLootCollector>().lootContainer = Make<LootContainer>();
        var up = Make<Upgrade>();
        up.key = "gun";
        up.prices = new ulong[] { 10, 20 };
        up.upgradeButton = Fill(Make<UpgradeButton>());
        up.onInit = new(); up.onUpgrade = new();
        var level = Make<Initer>();
        level.worlds = new[] { Make<World>() };
        level.worlds[0].upgradeLimitSettings = new[] { new UpgradeLimitSettings { maxLvl = 5 } };
        level.upgrades = new[] { up };
        level.gameObject.AddComponent<LevelController>();
        Host.RunFrames(1);
        Assert.False(up.upgradeButton.button.interactable);
        loot.AddLoot(LootData.LootType.Brick_1, 15);
        Assert.True(up.upgradeButton.button.interactable);
        up.BuyUpgrade();
        up.BuyUpgrade();
        Assert.Equal((1, 5ul, "20"), (up.level, loot.GetLootAmount(0), up.upgradeButton.priceText.text));
        loot.AddLoot(0, 100);
        up.BuyUpgrade();
        up.BuyUpgrade();
        Assert.Equal((2, 85ul, "MAX", 2), (up.level, loot.GetLootAmount(0), up.upgradeButton.priceText.text, PlayerPrefs.GetInt("gun")));
        Assert.Empty(Host.Errors);
    }
}
