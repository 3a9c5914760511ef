using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using PoolType = ZzzObjectPoolManager.ObjectPoolingType;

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

    static WorldChests MakeChests(int count, Room room)
    {
        var m = Make<ManagersHolder>();
        m.audioManager = Make<AudioManager>();
        m.audioManager.clips = new[] { new AudioClip(), new AudioClip { length = 1f } };
        m.goPool = Make<ZzzObjectPoolManager>();
        m.goPool.pools = new[] { PoolType.Coin, PoolType.Gem }.Select(t => new ZzzObjectPoolManager.ObjectPool { type = t, prefab = Make<InventoryItem>().gameObject }).ToArray();
        m.chestManager = Make<ChestManager>();
        m.chestManager.worldChestsId = "W";
        m.chestManager.maxActiveChests = 2;
        m.questsManager = Make<QuestsController>();
        var rooms = m.roomManager = Make<RoomsController>();
        (rooms.rooms = Make<Rooms>()).roomsArray = new Room[0];
        rooms.defaultRoom = room;
        (room.chestCreator = Make<World>()).worldChests = m.timeChestManager = Make<WorldChests>();
        var w = m.timeChestManager;
        w.respawnTime = 300f;
        w.deltaTimeController = Make<DeltaTimeController>();
        w.deltaTimeController.key = "chestsTime";
        w.chests = Enumerable.Range(0, count).Select(i => Make<Chest>()).ToArray();
        foreach (var c in w.chests)
        {
            (c.dropTransform, c.roomOwner, c.onActivate) = (c.transform, room, new());
            (c.chestBody, c.actionAreaBody) = (new GameObject(), new GameObject());
            c.chestBody.SetActive(false);
            c.dropLootDatas = new[] { new DropLootData { amount = 2 } };
            c.dropLootSettings = new DropLootSettings { minDropLootCount = 3, dropLoots = new DropLootSettings.DropLoots {
                objects = new[] { new GameObject() }, objectPoolType = PoolType.Coin, objectList = new() { PoolType.Gem } } };
        }
        return w;
    }

    [Fact]
    public void Chests()
    {
        Host.Reset();
        var room = Make<Room>();
        var w = MakeChests(5, room);
        room.chestCreator.Init();
        Host.RunSeconds(1f);
        Assert.All(w.chests, c => Assert.Equal(Vector3.one, c.chestBody.transform.localScale));
        Assert.InRange(w.chests.Count(c => c.isActivated), 1, 2);
        Assert.Equal(300d, ES3.Load<double>("W_SavedTimer"));

        ES3.Save("W_SavedTimer", 120d);
        PlayerPrefs.SetString("chestsTime", System.DateTime.UtcNow.AddSeconds(-20).Ticks.ToString());
        var w2 = MakeChests(1, room);
        w2.Init();
        Host.RunSeconds(5f);
        Assert.Equal(120d, w2.timer);
        Assert.InRange(w2.deltaTimeController.deltaTime, 94f, 96f);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ChestsOpenWithRoomAndQuest()
    {
        Host.Reset();
        var room = Make<Room>();
        var w = MakeChests(3, room);
        w.chests[1].reqQuest = Make<Quest>();
        w.chests[2].roomOwner = Make<Room>();
        w.ActivateChestOnRoomOpen(room);
        var pools = ManagersHolder.instance.goPool.pools;
        Assert.Equal((1, 2), (pools[1].objects.Count, pools[0].objects.Count));
        Assert.All(pools.SelectMany(p => p.objects), o => Assert.Equal(2, o.GetComponent<InventoryItem>().dropLootData.amount));
        Assert.Equal(new[] { true, false, false }, w.chests.Select(c => c.dropLootSettings.dropped));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void GameFlow()
    {
        foreach (var version in new[] { "0.9", "1.0" })
        {
            Host.Reset();
            Save.isLoaded = false;
            PlayerPrefs.SetString("SavedVersion", version);
            PlayerPrefs.SetInt("CurrentLvl", 1);
            var game = Make<SaveAndLoad>().gameObject.AddComponent<GameController>();
            game.loadingMenu = new GameObject();
            Host.RunFrames(1);
            Assert.True(game.loadingMenu.activeSelf);
            Host.RunFrames(6);
            Assert.True(!game.loadingMenu.activeSelf && Save.isLoaded && game.started);
            Assert.Equal(version == "1.0", PlayerPrefs.HasKey("CurrentLvl"));
            Assert.Equal("1.0", PlayerPrefs.GetString("SavedVersion", ""));
        }
        var level = Make<Initer>();
        level.worlds = new[] { Make<World>(), Make<World>() };
        level.upgrades = new Upgrade[0];
        var lc = level.gameObject.AddComponent<LevelController>();
        lc.worldsCount = 2;
        Host.RunFrames(1);
        Assert.True(lc.currentWorld == level.worlds[1] && !level.worlds[0].gameObject.activeSelf);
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
            Assert.True(s.isSoundEnabled == (start == 0) && s.isVibroEnabled);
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
        (sc.prices, sc.stats) = (new() { 0, 40, 100 }, new() { "a", "b", "c" });
        sc.skinButtons = new[] { 0, 1, 2 }.Select(i => Fill(Make<SkinButton>())).ToArray();
        for (int i = 0; i < 3; i++) (sc.skinButtons[i].skinID, sc.skinButtons[i].upgradeButton.image) = (i, Make<Image>());
        Host.RunFrames(1);
        var b = sc.skinButtons;
        Assert.True(b[0].selectedObj.activeSelf && b[1].upgradeButton.interactable && !b[2].upgradeButton.interactable);
        b[2].Equip();
        Assert.Equal(0, sc.currSkinID);
        b[1].Equip();
        Save.Load();
        Assert.Equal(new[] { 1, 2, 0 }, Save.data.skinsStatus);
        Assert.True(b[1].selectedObj.activeSelf && sc.skins[1].activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void Upgrades()
    {
        Host.Reset();
        var loot = Make<PlayerLootCollector>().lootContainer = Make<LootContainer>();
        var up = Make<Upgrade>();
        (up.key, up.prices, up.onInit, up.onUpgrade) = ("gun", new ulong[] { 10, 20 }, new(), new());
        up.upgradeButton = Fill(Make<UpgradeButton>());
        var level = Make<Initer>();
        level.worlds = new[] { Make<World>() };
        level.worlds[0].upgradeLimitSettings = new[] { new UpgradeLimitSettings { maxLvl = 5 } };
        level.upgrades = new[] { up };
        level.gameObject.AddComponent<LevelController>();
        Host.RunFrames(1);
        Assert.False(up.upgradeButton.button.interactable);
        loot.AddLoot(0, 15);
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
