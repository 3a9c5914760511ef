/*
 * Covers player and enemy health with their bar fills, respawning at the nearest active point,
 * periodic position saving, room membership held by trigger stays, and hat equipping. Helpers
 * build a HealthBar with a body and two mesh renderers for the last and current fill. The player
 * is built while inactive, so every component and field is set before it activates. The
 * constructor resets Host and Dispose fails the test on any logged error.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests : System.IDisposable
{
    public PlayerTests() => Host.Reset();
    public void Dispose() => Assert.Empty(Host.Errors);

    static GameObject Obj(string name, Vector3 pos = default, Transform parent = null)
    {
        var go = new GameObject(name);
        (go.transform.parent, go.transform.position) = (parent, pos);
        return go;
    }

    /// <summary>
    /// Both fills start at 1. The bar hides in 0.2 s, and the last fill catches up over 0.2 s after
    /// a 0.5 s wait.
    /// </summary>
    static HealthBar Bar()
    {
        var bar = Obj("Bar").AddComponent<HealthBar>();
        var body = (bar.bodyObj = Obj("Body", default, bar.transform)).transform;
        bar.lastFillMeshRend = Obj("Last", default, body).AddComponent<MeshRenderer>();
        bar.currFillMeshRend = Obj("Curr", default, body).AddComponent<MeshRenderer>();
        (bar.lastFill, bar.currFill, bar.hideTime, bar.lastFillNormalizeTime, bar.lastFillNormilizeWaitTime) = (1, 1, 0.2f, 0.2f, 0.5f);
        return bar;
    }

    static float Fill(MeshRenderer r) => r.material.GetFloat("_FillAmount");

    /// <summary>
    /// The object is inactive until all fields are set, so components start with these values. The
    /// player starts with 100 HP, and restoring begins 1 s after damage.
    /// </summary>
    static PlayerHealth Player(Vector3 pos)
    {
        var go = Obj("Player", pos);
        go.SetActive(false);
        go.AddComponent<PlayerManager>();
        go.AddComponent<PlayerShooter>().enabled = false;
        var hp = go.AddComponent<PlayerHealth>();
        (hp.startHealth, hp.totalHealth, hp.currHealth, hp.restoreHPDelay, hp.restoreHPSpeed) = (100, 100, 100, 1, 0.1f);
        hp.healthBar = Bar();
        go.SetActive(true);
        return hp;
    }

    [Fact]
    public void PlayerHealthDamageRestoreDeathAndBonus()
    {
        var hp = Player(Vector3.zero);
        int deaths = 0;
        hp.onDie.AddListener(() => deaths++);
        PersistentStats.data.currLevelLoot.Add(new SavedLootData());
        hp.GetDamage(30f);
        // 30 damage out of 100 leaves 70, a current fill of 0.7.
        Assert.Equal((70f, 0.7f), (hp.currHealth, Fill(hp.healthBar.currFillMeshRend)));
        // Still inside the 1 s restore delay, so health stays at 70. After 4 s more it should be
        // back to 100.
        Host.RunSeconds(0.5f);
        Assert.Equal(70f, hp.currHealth);
        Host.RunSeconds(4f);
        Assert.Equal(100f, hp.currHealth);

        // The second hit lands on a dead player and must not fire onDie again. The death clears
        // the loot entry added above.
        hp.GetDamage(150f);
        hp.GetDamage(10f);
        Assert.True(hp.isDead && deaths == 1);
        Assert.Empty(PersistentStats.data.currLevelLoot);

        // A bonus of 20 is added to the total of 100 when ResetHP runs, giving 120 of 120.
        hp.SetNewHPBonus(20);
        hp.ResetHP();
        Assert.Equal((120f, 120f), (hp.currHealth, hp.totalHealth));
    }

    [Fact]
    public void HealthAndBar()
    {
        var health = Obj("Enemy").AddComponent<Health>();
        var bar = health.healthBar = Bar();
        (health.restoreHPDelay, health.restoreHPSpeed) = (1f, 50f);
        int deaths = 0;
        health.onDie.AddListener(() => deaths++);
        health.ResetHealth(100);

        // 40 damage sets the current fill to 0.6 at once. The last fill stays at 1 through the 0.5
        // s wait, then moves toward 0.6.
        health.OnGetDamage(40);
        Assert.Equal(0.6f, Fill(bar.currFillMeshRend), 3);
        Host.RunSeconds(0.3f);
        Assert.Equal(1f, bar.lastFill);
        Host.RunSeconds(0.6f);
        Assert.InRange(Fill(bar.lastFillMeshRend), 0.59f, 0.65f);
        Host.RunSeconds(2f);
        Assert.Equal(100f, health.currHealth);

        // Overkill twice, but only one death is expected.
        health.OnGetDamage(200);
        health.OnGetDamage(200);
        Assert.Equal(1, deaths);
        bar.Hide();
        Host.RunFrames(2);
        Assert.False(bar.bodyObj.activeSelf);
    }

    [Fact]
    public void RespawnGoesToClosestSavedPoint()
    {
        PlayerPrefs.SetInt("Game", 1);
        // Points sit at x = 0, 12 and 50. The third is expected to be inactive after the first
        // frame. From x = 10 the closest active point is 12 (2 away), not 0 (10 away).
        var points = Obj("Points").AddComponent<RespawnPointsController>().respawnPoints = new[] { 0, 12, 50 }
            .Select(x => Obj("Point", new Vector3(x, 0, 0)).AddComponent<RespawnPoint>()).ToArray();
        points[2].hexaCode = 2;
        var hp = Player(new Vector3(10, 0, 0));
        var respawner = hp.gameObject.AddComponent<PlayerRespawner>();
        (respawner.respawnWaitTime, respawner.transitionSpeed, respawner.transitionCurve) = (0.5f, 4f, AnimationCurve.Linear(0, 0, 1, 1));
        (respawner.transitionTimeRange.minVal, respawner.transitionTimeRange.maxVal, respawner.respawnParticleSpawnTransform) = (0.2f, 1f, hp.transform);
        var particle = respawner.deathParticleSystem = Obj("Particle").AddComponent<ParticleSystem>();
        int respawns = 0;
        respawner.onRespawn.AddListener(() => respawns++);
        hp.onDie.AddListener(respawner.Respawn);
        Host.RunFrames(1);
        Assert.True(points[1].gameObject.activeSelf && !points[2].gameObject.activeSelf);

        // The death particle plays once at the player's position. After the 0.5 s wait, the
        // transition moves the player between x = 10 and 12, and it ends on 12 with full health.
        hp.GetDamage(500f);
        Assert.Equal((1, new Vector3(10, 0, 0)), (particle.playCount, particle.transform.position));
        Host.RunSeconds(0.7f);
        Assert.InRange(hp.transform.position.x, 10.01f, 11.99f);
        Host.RunSeconds(1f);
        Assert.Equal(new Vector3(12, 0, 0), hp.transform.position);
        Assert.True(!hp.isDead && hp.currHealth == 100f && respawns == 1);
    }

    /// <summary>
    /// Saves every 1 s. Two frames let the component start and apply any stored position.
    /// </summary>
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
        // The first saver stores (1, 0, 2) after 1 s. It is then moved and stopped, so (5, 0, 5)
        // is never saved, and the second saver loads (1, 0, 2).
        var first = Saver(new Vector3(1, 0, 2));
        Host.RunSeconds(1f);
        first.transform.position = new Vector3(5, 0, 5);
        first.StopSave();
        Host.RunSeconds(2f);

        var second = Saver(Vector3.zero);
        Assert.Equal(new Vector3(1, 0, 2), second.transform.position);
        // After ResetSave, a new saver keeps its own starting position (3, 0, 0).
        second.ResetSave();
        second.StopSave();

        Assert.Equal(new Vector3(3, 0, 0), Saver(new Vector3(3, 0, 0)).transform.position);
    }

    [Fact]
    public void RoomSpawnCheckHoldsRoomsByTrigger()
    {
        var room = Obj("Room3").AddComponent<Room>();
        room.roomNumber = 3;
        var area = Obj("SpawnArea", default, room.transform).AddComponent<BoxCollider>();
        (area.isTrigger, area.size) = (true, Vector3.one * 4);
        area.gameObject.AddComponent<RoomPlayerEnterSpawnArea>();
        var checker = Obj("Player").AddComponent<PlayerRoomSpawnChecker>();
        checker.gameObject.AddComponent<SphereCollider>();

        // Five frames of trigger stays register room 3 with the checker.
        Host.RunFrames(5);
        Assert.True(checker.HasRoomNumber(3) && !checker.HasRoomNumber(4));
        area.gameObject.SetActive(false); // no exit message: held rooms lapse without stays
        // After four frames without stays, room 3 is no longer held.
        Host.RunFrames(4);
        Assert.False(checker.HasRoomNumber(3));
    }

    [Fact]
    public void OnlyEquippedHatShows()
    {
        var go = Obj("Player");
        go.SetActive(false);
        var hats = go.AddComponent<PlayerHatsController>();
        hats.hatsTransform = Obj("Hats", default, go.transform).transform;
        for (int i = 0; i < 3; i++) Obj("Hat" + i, default, hats.hatsTransform).AddComponent<PlayerHat>();
        go.SetActive(true);

        // Equipping hat 1 and then hat 2 leaves only hat 2 active. playerHats is expected to list
        // the three children in order.
        hats.OnHatEquip(1);
        hats.OnHatEquip(2);
        Assert.Equal(new[] { false, false, true }, hats.playerHats.Select(h => h.gameObject.activeSelf));
    }
}
