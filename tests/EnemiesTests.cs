/*
 * Builds enemies, pools and spawners from inactive objects and checks how they live and die:
 * pooled reuse, room spawners that count live enemies and respawn after enough deaths, a boss room
 * that closes its doorways until the boss dies, random walking, and reactions to hits. A spawned
 * enemy flies along a two point Bezier curve given in the spawner's frame, and its controller is
 * only enabled again once it lands. Most helpers run one frame after setup, so the components'
 * start-up code has run before the test acts.
 */
using UnityEngine;
using UnityEngine.AI;
using Xunit;
using ET = EnemieData.EnemieType;

public class EnemiesTests
{
    const ET Cyber = ET.Cyber, Boss = ET.Enemie_L1_Yellow_Boss;

    /// <summary>
    /// Objects are built inactive and only activated after set has filled in the fields, so the
    /// components' enable and start code sees those fields already set.
    /// </summary>
    static T Add<T>(System.Action<T> set = null) where T : Component
    {
        var go = new GameObject(typeof(T).Name);
        go.SetActive(false);
        var c = go.AddComponent<T>();
        set?.Invoke(c);
        go.SetActive(true);
        return c;
    }

    static Enemie MakeEnemie(ET type)
    {
        var e = Add<Enemie>(e =>
        {
            var go = e.gameObject;
            e.enemieData.enemieType = type;
            e.enemieController = go.AddComponent<EnemieController>();
            e.enemieHealth = e.enemieController.enemieHealth = go.AddComponent<EnemieHealth>();
            // With health 10, a single GetDamage(10) kills the enemy.
            e.enemieHealth.currentHealth = e.enemieData.healthAmount = 10;
            e.enemieController.navMeshAgent = go.AddComponent<NavMeshAgent>();
            e.enemieAnims = go.AddComponent<EnemieAnims>();
            e.enemieAnims.animator = go.AddComponent<Animator>();
            e.enemieAnims.anims = new[] { new EnemieAnim { animName = "Walk", animationLenth = 1f } };
        });
        // Each enemy gets its own EnemiesController listing it, and the frame run next lets that
        // controller take the enemy in.
        Add<EnemiesController>(c => c.enemies = new[] { e });
        Host.RunFrames(1);
        return e;
    }

    static EnemieSpawner MakeSpawner(ET type, Room room)
    {
        var spawn = new GameObject().AddComponent<EnemySpawn>();
        new GameObject().AddComponent<EnemySpawnEye>().transform.parent = spawn.transform;
        var settings = Add<SpawnSettings>(s => { s.enemieType = type; s.spawnAmount = 1; });
        // The curve starts at the spawner's origin and ends near (0,0,6); its points are in the
        // spawner's local frame.
        settings.bezierCurve.bezierPoints = new[] { new BezierCurve.BezierPoint { p1 = new Vector3(0, 1, -1) },
            new BezierCurve.BezierPoint { p0 = new Vector3(0, 0, 6), p1 = new Vector3(0, 1, 7) } };
        var spawner = Add<EnemieSpawner>(s => (s.enemySpawnPrefab, s.spawnSettings, s.baseSpawnWaitTime, s.room) = (spawn, settings, 1f, room));
        spawner.gameObject.AddComponent<EnemieSpawnerEditor>().bezierCurve = settings.bezierCurve;
        return spawner;
    }

    [Fact]
    public void PoolReusesBeforeItMakes()
    {
        Host.Reset();
        var pool = Add<EnemiesPool>(p => p.enemiePoolDatas.Add(new EnemiePoolData { enemieType = Cyber, sourceObj = MakeEnemie(Cyber).gameObject }));
        var made = pool.GetEnemie(Cyber);
        // Enqueueing parks the enemy inactive. The next GetEnemie returns that same object and
        // activates it, and only the call after that, with the queue empty, makes a new one.
        pool.EnqueueEnemie(made);
        Assert.False(made.gameObject.activeSelf);
        Assert.Same(made, pool.GetEnemie(Cyber));
        Assert.True(made.gameObject.activeSelf);
        Assert.NotSame(made, pool.GetEnemie(Cyber));
    }

    [Fact]
    public void RoomSpawnerCountsAndRespawnsAtReqCount()
    {
        Host.Reset();
        var enemie = MakeEnemie(Cyber);
        var room = Add<Room>();
        Add<PlayerController>(p => p.playerRoomChecker = p.gameObject.AddComponent<RoomChecker>()).playerRoomChecker.currentRoom = room;
        var spawner = MakeSpawner(Cyber, room);
        // reqPlayerRoomChecker ties spawning to the player being in the room, and
        // reqCountToRespawn 2 means two deaths are collected before a respawn starts.
        var rs = room.enemieRoomSpawner = Add<EnemieRoomSpawner>(r => { (r.room, r.startSpawnBeginDelay, r.reqPlayerRoomChecker, r.reqCountToRespawn) = (room, 0.2f, true, 2);
            r.enemieSpawners = new[] { spawner }; r.enemySpawnDatas = new[] { new EnemySpawnData { spawnSettings = spawner.spawnSettings, enemieSpawnerEditor = spawner.GetComponent<EnemieSpawnerEditor>() } }; });
        int events = 0;
        spawner.onStartSpawn.AddListener(() => events++);
        spawner.onEndSpawn.AddListener(() => events += 10);
        enemie.transform.position = Vector3.one;
        (spawner.transform.position, spawner.transform.rotation) = (new Vector3(5, 0, 0), Quaternion.Euler(0, 90, 0)); // the curve is in its frame

        rs.StartSpawn(true);
        // After five frames the enemy is still in flight, and its controller stays off until it
        // lands.
        Host.RunFrames(5);
        Assert.False(enemie.enemieController.enabled);
        Host.RunFrames(10);
        // events 11 is one start (1) plus one end (10). The enemy lands at the spawner's position
        // (5,0,0) and plays Spawn.
        Assert.True(enemie.enemieController.enabled && events == 11 && rs.currEnemiesCount == 1 && enemie.transform.position == new Vector3(5, 0, 0) && enemie.enemieAnims.animator.playedState == "Spawn");
        enemie.enemieHealth.GetDamage(10);
        Assert.Equal(0, rs.currEnemiesCount);

        room.isCameraInRoom = true;
        // With the camera in the room, the first death is only counted; the second reaches
        // reqCountToRespawn and starts the spawner.
        rs.AddToRespawnEnemie(Cyber);
        Assert.False(spawner.enemySpawn.isSpawning);
        rs.AddToRespawnEnemie(Cyber);
        Assert.True(spawner.enemySpawn.isSpawning && enemie.enemieController.isSpawning);
        Assert.Equal((1, 1), (rs.currEnemiesCount, rs.enemiesToRespawnCount));
        Host.RunSeconds(1.5f); // the flight ends at the spawner's frame applied to the curve's first point, facing along it
        Assert.True(Vector3.Distance(new Vector3(5, 0, 0), enemie.transform.position) < 0.01f && Vector3.Distance(Vector3.right, enemie.transform.forward) < 0.01f);
        enemie.enemieHealth.GetDamage(10);
        Assert.Equal(0, rs.currEnemiesCount);
        room.isCameraInRoom = false; // a death while the camera is away respawns none
        rs.AddToRespawnEnemie(Cyber);
        Assert.False(spawner.enemySpawn.isSpawning);
        room.isCameraInRoom = true;
        rs.AddToRespawnEnemie(Cyber);
        Assert.True(spawner.enemySpawn.isSpawning);
    }

    [Fact]
    public void BossClosesDoorwaysAndItsDeathOpensThem()
    {
        Host.Reset();
        var player = Add<PlayerController>();
        var boss = MakeEnemie(Boss);
        var door = new GameObject();
        var room = Add<Room>(r => (r.doorWayController = r.gameObject.AddComponent<DoorWayController>()).doorWays = new[] { door });
        room.enemieRoomSpawner = Add<EnemieRoomSpawner>();
        // Every boss room made here uses the key boss, so a second one sees the state the first
        // one saved.
        BoosRoomSpawner MakeBoosRoom() => Add<BoosRoomSpawner>(b =>
            (b.key, b.enemieType, b.startSpawnDelay, b.enemieSpawner, b.room) = ("boss", Boss, 0.5f, MakeSpawner(Boss, room), room));
        var boosRoom = MakeBoosRoom();

        boosRoom.Spawn();
        // Spawn closes the doorways, which here means activating the door object.
        Assert.True(door.activeSelf);
        Host.RunSeconds(0.6f);
        // After the 0.5 second start delay the fight has begun and the boss is at (0,0,10).
        Assert.True(boss.enemieController.bossFightStarted && boss.enemieController.enabled && Vector3.Distance(new Vector3(0, 0, 10), boss.transform.position) < 0.01f);
        Host.RunSeconds(1.5f); // its second flight ends where the spawner stood
        Assert.True(!boss.enemieController.isSpawning && Vector3.Distance(new Vector3(0, 0, 10), boss.transform.position) < 0.01f);
        boss.enemieHealth.GetDamage(10);
        // Killing the boss marks the room as killed and deactivates the door again.
        Assert.True(boosRoom.isKilled && !door.activeSelf);

        MakeEnemie(Boss);
        var saved = MakeBoosRoom();
        saved.enemieSpawner.transform.position = Vector3.one;
        // With the kill already saved under the same key, this Spawn moves the player to the
        // spawner's position at (1,1,1).
        saved.Spawn();
        Assert.Equal(Vector3.one, player.transform.position);
    }

    [Fact]
    public void WalkRepicksItsPointWhenThePathEnds()
    {
        Host.Reset();
        var enemie = MakeEnemie(Cyber);
        var walk = enemie.gameObject.AddComponent<EnemieWalking>();
        var agent = enemie.GetComponent<NavMeshAgent>();
        var start = enemie.transform.position = new Vector3(20, 0, 0);
        Host.RunFrames(1);
        walk.SetAtRandomPointOnStartAndSetNextWalkPoint();
        Host.RunSeconds(0.2f);
        var first = agent.destination;
        // The first destination lies exactly 8 units from the starting point.
        Assert.True(walk.isWalking && Mathf.Abs(Vector3.Distance(start, first) - 8f) < 0.01f);
        Host.RunSeconds(3f);
        // Within 3 seconds the path ends and a new point, different from the first, is picked.
        Assert.True(agent.hasPath && first != agent.destination);
        walk.StopWalk();
        Assert.True(agent.isStopped);

        var ring = Add<EnemiesWalkController>(w => { w.checkNormalsCount = 4; w.sampleRadius = 2f; });
        // A ring of four check normals with radius 2 has its second entry at (2,0,0).
        Assert.True(Vector3.Distance(new Vector3(2, 0, 0), ring.checkNormals[1]) < 0.01f);
    }

    [Fact]
    public void GetHitPlaysHitAndBossDropsLoot()
    {
        Host.Reset();
        var enemie = MakeEnemie(Cyber);
        var audio = enemie.gameObject.AddComponent<AudioSource>();
        var hitable = Add<EnemyHitable>(h => { h.enemie = enemie; h.impactAudioSource = audio; });
        // The hit event carries damage into the enemy's health, so the hits of 4 and 6 below add
        // up to its 10 health.
        hitable.onGetHitUnityEvent.AddListener(enemie.enemieHealth.GetDamage);
        int hits = 0;
        hitable.onGetHit += () => hits++;
        Add<BoosLootController>(b => b.lootPrefab = Add<Loot>());
        Add<EnemyLootDroper>(d => d.lootDropTransform = d.transform).transform.position = Vector3.one;
        Host.RunFrames(1);

        hitable.GetHit(4);
        // One hit fires onGetHit once, plays the impact sound once and starts HitReact.
        Assert.True(hits == 1 && audio.playCount == 1 && enemie.enemieAnims.animator.playedState == "HitReact");
        hitable.GetHit(6);
        hitable.GetHit(6);
        // Exactly one Loot ends up at the dropper's position (1,1,1), even though one more hit
        // lands after health has reached zero.
        Assert.Single(Object.FindObjectsOfType<Loot>(), l => l.transform.position == Vector3.one);

        Host.SetLayer(8, "SpawnLayer");
        var layer = Add<EnemyLayer>(l => l.layeredObjects = new[] { l.gameObject });
        // SetSpawnLayer looks the layer up by the name registered just before, so the object ends
        // up on layer 8.
        layer.SetSpawnLayer();
        Assert.Equal(8, layer.gameObject.layer);
    }
}
