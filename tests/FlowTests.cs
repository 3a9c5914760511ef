/*
 * Runs whole game flows against the host: chests that drop loot when a room opens and respawn on a
 * saved timer, the load sequence and its version check, level switching, settings and skins kept
 * across saves, and upgrades bought with loot. Fill gives a component fresh objects for its public
 * GameObject, Sprite and Component fields, so menu and button components can run without hand
 * wiring.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Mk;
using PoolType = ZzzObjectPoolManager.ObjectPoolingType;

public class FlowTests
{
    static T Fill<T>(T c) where T : Component
    {
        // Only instance fields of these three kinds are filled; all other fields keep their
        // values.
        foreach (var f in typeof(T).GetFields().Where(f => !f.IsStatic))
            if (f.FieldType == typeof(GameObject)) f.SetValue(c, new GameObject());
            else if (f.FieldType == typeof(Sprite)) f.SetValue(c, new Sprite());
            else if (f.FieldType.IsSubclassOf(typeof(Component))) f.SetValue(c, new GameObject().AddComponent(f.FieldType));
        return c;
    }

    [Fact]
    public void Chests()
    {
        Host.Reset();
        var m = Make<ManagersHolder>();
        (m.audioManager = Make<AudioManager>()).clips = new[] { new AudioClip(), new AudioClip() };
        (m.goPool = Make<ZzzObjectPoolManager>()).pools = new[] { PoolType.Coin, PoolType.Gem }.Select(t => new ZzzObjectPoolManager.ObjectPool { type = t, prefab = Make<InventoryItem>().gameObject }).ToArray();
        m.chestManager = Make<ChestManager>();
        (m.chestManager.worldChestsId, m.chestManager.maxActiveChests) = ("W", 1);
        m.questsManager = Make<QuestsController>();
        (m.roomManager = Make<RoomsController>()).rooms = Make<Rooms>();
        var room = m.roomManager.defaultRoom = Make<Room>();
        var w = (room.chestCreator = Make<World>()).worldChests = m.timeChestManager = Make<WorldChests>();
        w.respawnTime = 2f;
        (w.deltaTimeController = Make<DeltaTimeController>()).key = "chestsTime";
        w.chests = new[] { Make<Chest>(), Make<Chest>(), Make<Chest>() };
        foreach (var c in w.chests)
        {
            (c.dropTransform, c.roomOwner, c.chestBody, c.actionAreaBody) = (c.transform, room, new GameObject(), new GameObject());
            c.dropLootDatas = new[] { new DropLootData() };
            c.dropLootSettings = new DropLootSettings { minDropLootCount = 3, dropLoots = new() { objects = new[] { new GameObject() }, objectPoolType = PoolType.Coin, objectList = new() { PoolType.Gem } } };
        }
        int activations = 0;
        foreach (var c in w.chests) c.onActivate.AddListener(() => activations++);
        w.chests[1].reqQuest = Make<Quest>();
        w.chests[2].roomOwner = Make<Room>();
        // Only chest 0 drops: chest 1 waits for a quest and chest 2 belongs to another room.
        w.ActivateChestOnRoomOpen(room);
        // The chest's minimum of 3 items comes out as the one Gem from objectList plus two Coins.
        Assert.Equal((1, 2), (m.goPool.pools[1].objects.Count, m.goPool.pools[0].objects.Count));
        Assert.Equal(new[] { true, false, false }, w.chests.Select(c => c.dropLootSettings.dropped));

        ES3.Save("WSavedTimer", 120d);
        // The stamp says the last save was 20 seconds ago.
        PlayerPrefs.SetString("chestsTime", System.DateTime.UtcNow.AddSeconds(-20).Ticks.ToString());
        w.chests[2].chestBody.SetActive(false); // an active body before it skips nothing
        room.chestCreator.Init();
        // Right after Init the bodies start near zero scale, and they grow to full size within the
        // second.
        Assert.True(w.chests[0].chestBody.transform.localScale.x < 0.1f);
        Host.RunSeconds(1f);
        Assert.All(w.chests, c => Assert.True(c.chestBody.activeSelf && c.chestBody.transform.localScale == Vector3.one));
        Assert.Equal(120d, w.timer);
        // The range fits the saved 120 seconds, less the 20 in the stamp and the roughly one
        // second just run.
        Assert.InRange(w.deltaTimeController.deltaTime, 98f, 100f);
        Assert.Equal(1, activations); // a start activates once
        Host.RunSeconds(1.1f); // respawn after respawnTime
        Assert.Equal(2, activations);
        // Losing and regaining focus with a stamp 30 seconds back counts the time away and
        // activates once more.
        Host.SetFocus(false);
        PlayerPrefs.SetString("chestsTime", System.DateTime.UtcNow.AddSeconds(-30).Ticks.ToString());
        Host.SetFocus(true); // back after time away
        Assert.True(activations == 3 && w.deltaTimeController.deltaTime < 70f);
        Host.RunSeconds(2f); // a later round activates again
        Assert.Equal(4, activations);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void GameFlow()
    {
        foreach (var version in new[] { "0.9", "1.0" })
        {
            Host.Reset();
            Save.isLoaded = false;
            // Version 0.9 must clear the saved level while 1.0 keeps it; in both cases 1.0 is
            // stored at the end.
            PlayerPrefs.SetString("SavedVersion", version);
            PlayerPrefs.SetInt("CurrentLvl", 1);
            var game = Make<SaveAndLoad>().gameObject.AddComponent<GameController>();
            game.loadingMenu = new GameObject();
            Host.RunFrames(1);
            Assert.True(game.loadingMenu.activeSelf);
            // The loading menu shows on the first frame and is gone after six more, with the save
            // loaded and the game started.
            Host.RunFrames(6);
            Assert.True(!game.loadingMenu.activeSelf && Save.isLoaded && game.started);
            Assert.Equal((version == "1.0", "1.0"), (PlayerPrefs.HasKey("CurrentLvl"), PlayerPrefs.GetString("SavedVersion", "")));
        }
        var level = Make<Initer>();
        level.worlds = new[] { Make<World>(), Make<World>() };
        var lc = level.gameObject.AddComponent<LevelController>();
        lc.worldsCount = 2;
        Host.RunFrames(1);
        // The kept level 1 selects the second world and hides the first.
        Assert.True(lc.currentWorld == level.worlds[1] && !level.worlds[0].gameObject.activeSelf);
        lc.AddLvl();
        // Adding a level to 1 gives 2, which wraps to 0 with two worlds.
        Assert.Equal(0, PlayerPrefs.GetInt("CurrentLvl"));
        // Leave loads the MainMenu scene.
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
            // Sound starts on and is switched off once; after the reload it starts off, while
            // vibration stays on throughout.
            Assert.True(s.isSoundEnabled == (start == 0) && s.isVibroEnabled);
            if (start == 0) s.SwitchSoundSettings();
            // The button shows the same sprite after switching and after loading with sound off.
            Assert.Equal(s.dSoundSprite, s.soundButtonImage.sprite);
        }
        // Sound being off is applied as a listener volume of 0.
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
        (sc.skins, sc.prices, sc.stats) = (new() { new GameObject(), new GameObject(), new GameObject() }, new() { 0, 40, 100 }, new() { "a", "b", "c" });
        var b = sc.skinButtons = new[] { 0, 1, 2 }.Select(i => Fill(Make<SkinButton>())).ToArray();
        for (int i = 0; i < 3; i++) (b[i].skinID, b[i].upgradeButton.image) = (i, Make<Image>());
        Host.RunFrames(1);
        // With 50 to spend, skin 0 is selected, skin 1 at 40 can be bought and skin 2 at 100
        // cannot.
        Assert.True(b[0].selectedObj.activeSelf && b[1].upgradeButton.interactable && !b[2].upgradeButton.interactable);
        b[2].Equip();
        // Equipping the skin the player cannot afford leaves skin 0 current.
        Assert.Equal(0, sc.currSkinID);
        b[1].Equip();
        Save.Load();
        // The reloaded save holds statuses 1, 2 and 0 for the three skins, and skin 1 is shown.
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
        (up.key, up.prices, up.upgradeButton) = ("gun", new ulong[] { 10, 20 }, Fill(Make<UpgradeButton>()));
        var level = Make<Initer>();
        (level.upgrades, level.worlds) = (new[] { up }, new[] { Make<World>() });
        level.worlds[0].upgradeLimitSettings = new[] { new UpgradeLimitSettings { maxLvl = 5 } };
        level.gameObject.AddComponent<LevelController>();
        Host.RunFrames(1);
        // With no loot the button starts disabled, and adding 15 enables it.
        Assert.False(up.upgradeButton.button.interactable);
        loot.AddLoot(0, 15);
        Assert.True(up.upgradeButton.button.interactable);
        up.BuyUpgrade();
        // 15 pays the first price of 10 and leaves 5, so the second buy at 20 fails and the level
        // stays 1.
        up.BuyUpgrade();
        Assert.Equal((1, 5ul, "20"), (up.level, loot.GetLootAmount(0), up.upgradeButton.priceText.text));
        loot.AddLoot(0, 100);
        up.BuyUpgrade();
        // With 105, the buy at 20 leaves 85 and reaches level 2, the last price. The price text
        // then reads MAX, the next buy does nothing, and the level is saved under gun.
        up.BuyUpgrade();
        Assert.Equal((2, 85ul, "MAX", 2), (up.level, loot.GetLootAmount(0), up.upgradeButton.priceText.text, PlayerPrefs.GetInt("gun")));
        Assert.Empty(Host.Errors);
    }
}
