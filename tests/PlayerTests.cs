using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

public class PlayerTests
{
    static GameObject Obj(string name, Vector3 pos = default, Transform parent = null)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.position = pos;
        return go;
    }

    static HealthBar Bar()
    {
        var bar = Obj("Bar").AddComponent<HealthBar>();
        bar.bodyObj = Obj("Body", default, bar.transform);
        bar.lastFillMeshRend = Obj("Last", default, bar.bodyObj.transform).AddComponent<MeshRenderer>();
        bar.currFillMeshRend = Obj("Curr", default, bar.bodyObj.transform).AddComponent<MeshRenderer>();
        bar.lastFill = bar.currFill = 1f;
        bar.hideTime = bar.lastFillNormalizeTime = 0.2f;
        bar.lastFillNormilizeWaitTime = 0.5f;
        return bar;
    }

    static float Fill(MeshRenderer r) => r.material.GetFloat("_FillAmount");

    // The player as a scene holds it: manager, shooter (its Awake sets instance), health with bar.
    static PlayerHealth Player(Vector3 pos)
    {
        var go = Obj("Player", pos);
        go.SetActive(false);
        go.AddComponent<PlayerManager>();
        go.AddComponent<PlayerShooter>().enabled = false;
        var hp = go.AddComponent<PlayerHealth>();
        hp.startHealth = hp.totalHealth = hp.currHealth = 100f;
        (hp.restoreHPDelay, hp.restoreHPSpeed) = (1f, 0.1f);
        hp.healthBar = Bar();
        hp.onDie = new UnityEvent();
        go.SetActive(true);
        return hp;
    }

    [Fact]
    public void PlayerHealthDamageRestoreDeathAndBonus()
    {
        Host.Reset();
        var hp = Player(Vector3.zero);
        int deaths = 0;
        hp.onDie.AddListener(() => deaths++);
        PersistentStats.data.currLevelLoot.Add(new SavedLootData());
        Host.RunFrames(1);

        hp.GetDamage(30f);
        Assert.Equal(70f, hp.currHealth);
        Assert.Equal(0.7f, Fill(hp.healthBar.currFillMeshRend), 3);
        Host.RunSeconds(0.5f);
        Assert.Equal(70f, hp.currHealth);
        Host.RunSeconds(4f);
        Assert.Equal(100f, hp.currHealth);

        hp.GetDamage(150f);
        hp.GetDamage(10f);
        Assert.True(hp.isDead);
        Assert.Equal(1, deaths);
        Assert.Empty(PersistentStats.data.currLevelLoot);

        hp.SetNewHPBonus(20);
        hp.ResetHP();
        Assert.Equal(120f, hp.currHealth);
        Assert.Equal(120f, hp.totalHealth);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void HealthAndBar()
    {
        Host.Reset();
        var health = Obj("Enemy").AddComponent<Health>();
        health.healthBar = Bar();
        (health.restoreHPDelay, health.restoreHPSpeed) = (1f, 50f);
        health.onDie = new UnityEvent();
        int deaths = 0;
        health.onDie.AddListener(() => deaths++);
        health.ResetHealth(100);

        health.OnGetDamage(40);
        Assert.Equal(0.6f, Fill(health.healthBar.currFillMeshRend), 3);
        Host.RunSeconds(0.3f);
        Assert.Equal(1f, health.healthBar.lastFill);
        Host.RunSeconds(0.6f);
        Assert.InRange(Fill(health.healthBar.lastFillMeshRend), 0.59f, 0.65f);
        Host.RunSeconds(2f);
        Assert.Equal(100f, health.currHealth);

        health.OnGetDamage(200);
        health.OnGetDamage(200);
        Assert.Equal(1, deaths);
        health.healthBar.Hide();
        Host.RunFrames(2);
        Assert.False(health.healthBar.bodyObj.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void RespawnGoesToClosestPoint()
    {
        Host.Reset();
        var points = Obj("Points").AddComponent<RespawnPointsController>();
        points.respawnPoints = new[] { 0f, 12f, 50f }
            .Select(x => Obj("Point", new Vector3(x, 0, 0)).AddComponent<RespawnPoint>()).ToArray();
        var hp = Player(new Vector3(10, 0, 0));
        var respawner = hp.gameObject.AddComponent<PlayerRespawner>();
        (respawner.respawnWaitTime, respawner.transitionSpeed) = (0.5f, 4f);
        respawner.transitionTimeRange = new MinMaxSlider { minVal = 0.2f, maxVal = 1f };
        respawner.transitionCurve = AnimationCurve.Linear(0, 0, 1, 1);
        respawner.respawnParticleSpawnTransform = hp.transform;
        respawner.deathParticleSystem = Obj("Particle").AddComponent<ParticleSystem>();
        respawner.onRespawn = new UnityEvent();
        int respawns = 0;
        respawner.onRespawn.AddListener(() => respawns++);
        hp.onDie.AddListener(respawner.Respawn);
        Host.RunFrames(1);

        hp.GetDamage(500f);
        Assert.Equal(1, respawner.deathParticleSystem.playCount);
        Assert.Equal(new Vector3(10, 0, 0), respawner.deathParticleSystem.transform.position);
        Host.RunSeconds(0.7f);
        Assert.InRange(hp.transform.position.x, 10.01f, 11.99f);
        Host.RunSeconds(1f);
        Assert.Equal(new Vector3(12, 0, 0), hp.transform.position);
        Assert.False(hp.isDead);
        Assert.Equal(100f, hp.currHealth);
        Assert.Equal(1, respawns);
        Assert.Empty(Host.Errors);
    }

    static PlayerSaveLoadPosition Saver(Vector3 pos)
    {
        var saver = Obj("Player", pos).AddComponent<PlayerSaveLoadPosition>();
        saver.saveInterval = 1f;
        Host.RunFrames(2);
        return saver;
    }

    [Fact]
    public void PositionSaveLoadStopAndReset()
    {
        Host.Reset();
        var first = Saver(new Vector3(1, 0, 2));
        Host.RunSeconds(1f);
        first.transform.position = new Vector3(5, 0, 5);
        first.StopSave();
        Host.RunSeconds(2f);

        var second = Saver(Vector3.zero);
        Assert.Equal(new Vector3(1, 0, 2), second.transform.position);
        second.ResetSave();
        second.StopSave();

        Assert.Equal(new Vector3(3, 0, 0), Saver(new Vector3(3, 0, 0)).transform.position);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void RoomSpawnCheckHoldsRoomsByTrigger()
    {
        Host.Reset();
        var room = Obj("Room3").AddComponent<Room>();
        room.roomNumber = 3;
        var areaGo = Obj("SpawnArea", default, room.transform);
        var area = areaGo.AddComponent<BoxCollider>();
        area.isTrigger = true;
        area.size = new Vector3(4, 4, 4);
        Assert.Equal(room, areaGo.AddComponent<RoomPlayerEnterSpawnArea>().room);
        var checker = Obj("Player").AddComponent<PlayerRoomSpawnChecker>();
        checker.gameObject.AddComponent<SphereCollider>();
        checker.rooms = new List<Room>();

        Host.RunFrames(5);
        Assert.True(checker.HasRoomNumber(3));
        Assert.False(checker.HasRoomNumber(4));
        checker.transform.position = new Vector3(10, 0, 0);
        Host.RunFrames(2);
        Assert.False(checker.HasRoomNumber(3));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void OnlyEquippedHatShows()
    {
        Host.Reset();
        var go = Obj("Player");
        go.SetActive(false);
        var hats = go.AddComponent<PlayerHatsController>();
        hats.hatsTransform = Obj("Hats", default, go.transform).transform;
        for (int i = 0; i < 3; i++) Obj("Hat" + i, default, hats.hatsTransform).AddComponent<PlayerHat>();
        go.SetActive(true);

        foreach (int id in new[] { 1, 2 })
        {
            hats.OnHatEquip(id);
            Assert.Equal(new[] { 0, 1, 2 }.Select(i => i == id), hats.playerHats.Select(h => h.gameObject.activeSelf));
        }
    }
}
