using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using Xunit;

public class EnemiesTests
{
    const EnemieData.EnemieType Cyber = EnemieData.EnemieType.Cyber, Boss = EnemieData.EnemieType.Enemie_L1_Yellow_Boss;

    static T Add<T>(System.Action<T> set = null) where T : Component
    {
        var go = new GameObject(typeof(T).Name);
        go.SetActive(false);
        var c = go.AddComponent<T>();
        set?.Invoke(c);
        go.SetActive(true);
        return c;
    }

    static Enemie MakeEnemie(EnemieData.EnemieType type)
    {
        var e = Add<Enemie>(e =>
        {
            var go = e.gameObject;
            e.enemieData.enemieType = type;
            e.renderers = new SkinnedMeshRenderer[0];
            e.enemieController = go.AddComponent<EnemieController>();
            e.enemieHealth = e.enemieController.enemieHealth = go.AddComponent<EnemieHealth>();
            e.enemieHealth.currHealth = 10;
            e.enemieController.navMeshAgent = go.AddComponent<NavMeshAgent>();
            e.enemieAnims = go.AddComponent<EnemieAnims>();
            e.enemieAnims.animator = go.AddComponent<Animator>();
            e.enemieAnims.anims = new[] { new EnemieAnim { animName = "Walk", animationLenth = 1f } };
        });
        Add<EnemiesController>(c => c.enemies = new[] { e });
        Host.RunFrames(1);
        return e;
    }

    static EnemieSpawner MakeSpawner(EnemieData.EnemieType type, Room room, EnemieRoomSpawner roomSpawner)
    {
        var spawn = new GameObject("EnemySpawn").AddComponent<EnemySpawn>();
        new GameObject("Eye").AddComponent<EnemySpawnEye>().transform.parent = spawn.transform;
        var settings = Add<SpawnSettings>(s => { s.enemieType = type; s.spawnAmount = 1; });
        settings.bezierCurve = new BezierCurve { bezierPoints = new[] {
            new BezierCurve.BezierPoint { p0 = Vector3.zero, p1 = new Vector3(0, 1, -1) },
            new BezierCurve.BezierPoint { p0 = new Vector3(0, 0, 6), p1 = new Vector3(0, 1, 7) } } };
        return Add<EnemieSpawner>(s => { s.enemySpawnPrefab = spawn; s.spawnSettings = settings; s.baseSpawnWaitTime = 1f; s.room = room; s.enemieRoomSpawner = roomSpawner; });
    }

    [Fact]
    public void PoolReusesBeforeItMakes()
    {
        Host.Reset();
        var pool = Add<EnemiesPool>(p => p.enemiePoolDatas = new() { new EnemiePoolData { enemieType = Cyber, sourceObj = MakeEnemie(Cyber).gameObject } });
        var made = pool.GetEnemie(Cyber);
        pool.EnqueueEnemie(made);
        Assert.False(made.gameObject.activeSelf);
        Assert.Same(made, pool.GetEnemie(Cyber));
        Assert.True(made.gameObject.activeSelf);
        Assert.NotSame(made, pool.GetEnemie(Cyber));
    }

    [Fact]
    public void RoomSpawnerSpawnsCountsDeathsAndRespawnsAtReqCount()
    {
        Host.Reset();
        var enemie = MakeEnemie(Cyber);
        var room = Add<Room>();
        Add<PlayerController>(p => p.playerRoomChecker = p.gameObject.AddComponent<RoomChecker>()).playerRoomChecker.currentRoom = room;
        var roomSpawner = room.enemieRoomSpawner = Add<EnemieRoomSpawner>(r => { r.room = room; r.startSpawnBeginDelay = 0.2f; r.reqPlayerRoomChecker = true; r.reqCountToRespawn = 2; });
        var spawner = MakeSpawner(Cyber, room, roomSpawner);
        var settings = spawner.spawnSettings;
        var editor = spawner.gameObject.AddComponent<EnemieSpawnerEditor>();
        editor.bezierCurve = settings.bezierCurve;
        int events = 0;
        spawner.onStartSpawn = spawner.onEndSpawn = new UnityEvent();
        spawner.onStartSpawn.AddListener(() => events++);
        roomSpawner.enemieSpawners = new[] { spawner };
        roomSpawner.enemySpawnDatas = new[] { new EnemySpawnData { spawnSettings = settings, enemieSpawnerEditor = editor } };

        roomSpawner.StartSpawn(true);
        Host.RunFrames(5);
        Assert.False(enemie.enemieController.enabled);
        Host.RunFrames(10);
        Assert.True(enemie.enemieController.enabled && events == 2 && roomSpawner.currEnemiesCount == 1);
        enemie.enemieHealth.GetDamage(10);
        Assert.Equal(0, roomSpawner.currEnemiesCount);

        room.isCameraInRoom = true;
        enemie.transform.position = new Vector3(5, 0, 5);
        var first = spawner.enemySpawn;
        roomSpawner.AddToRespawnEnemie(Cyber);
        Assert.Same(first, spawner.enemySpawn);
        roomSpawner.AddToRespawnEnemie(Cyber);
        Assert.True(spawner.enemySpawn.isSpawning && enemie.enemieController.isSpawning);
        Host.RunSeconds(1.5f);
        Assert.True(!enemie.enemieController.isSpawning && enemie.transform.position.magnitude < 0.1f);
        Assert.Equal("Spawn", enemie.enemieAnims.animator.playedState);
    }

    [Fact]
    public void BossClosesDoorwaysAndItsDeathOpensThem()
    {
        Host.Reset();
        var player = Add<PlayerController>();
        var boss = MakeEnemie(Boss);
        var door = new GameObject("Door");
        var room = Add<Room>(r => (r.doorWayController = r.gameObject.AddComponent<DoorWayController>()).doorWays = new[] { door });
        BoosRoomSpawner MakeBoosRoom(EnemieRoomSpawner roomSpawner) => Add<BoosRoomSpawner>(b =>
            { b.key = "boss"; b.enemieType = Boss; b.startSpawnDelay = 0.5f; b.enemieSpawner = MakeSpawner(Boss, room, roomSpawner); b.room = room; });
        var boosRoom = MakeBoosRoom(Add<EnemieRoomSpawner>());

        boosRoom.Spawn();
        Assert.True(door.activeSelf);
        Host.RunSeconds(0.6f);
        Assert.True(boss.enemieController.bossFightStarted && boss.enemieController.enabled);
        Assert.True(Vector3.Distance(new Vector3(0, 0, 10), boss.transform.position) < 0.01f);
        boss.enemieHealth.GetDamage(10);
        Assert.True(boosRoom.isKilled && !door.activeSelf);

        MakeEnemie(Boss);
        var saved = MakeBoosRoom(null);
        saved.enemieSpawner.transform.position = new Vector3(3, 0, 3);
        saved.Spawn();
        Assert.Equal(new Vector3(3, 0, 3), player.transform.position);
    }

    [Fact]
    public void WalkRepicksItsPointWhenThePathEnds()
    {
        Host.Reset();
        var enemie = MakeEnemie(Cyber);
        var walking = enemie.gameObject.AddComponent<EnemieWalking>();
        var agent = enemie.GetComponent<NavMeshAgent>();
        Host.RunFrames(1);
        walking.SetAtRandomPointOnStartAndSetNextWalkPoint();
        Host.RunSeconds(0.2f);
        Vector3 first = agent.destination;
        Assert.True(walking.isWalking && Mathf.Abs(first.magnitude - 8f) < 0.01f);
        Host.RunSeconds(3f);
        Assert.True(agent.hasPath && first != agent.destination);
        walking.StopWalk();
        Assert.True(agent.isStopped);
        walking.ResumeWalk();
        Assert.False(agent.isStopped);

        var ring = Add<EnemiesWalkController>(w => { w.checkNormalsCount = 4; w.sampleRadius = 2f; });
        Assert.True(Vector3.Distance(new Vector3(2, 0, 0), ring.checkNormals[1]) < 0.01f);
    }

    [Fact]
    public void GetHitPlaysHitOnlyWithAnimsAndBossDropsLoot()
    {
        Host.Reset();
        var enemie = MakeEnemie(Cyber);
        var audio = enemie.gameObject.AddComponent<AudioSource>();
        var hitable = Add<EnemyHitable>(h => { h.enemie = enemie; h.impactAudioSource = audio; h.onGetHitUnityEvent = new UnityEvent<int>(); });
        hitable.onGetHitUnityEvent.AddListener(enemie.enemieHealth.GetDamage);
        var bare = Add<EnemyHitable>();
        int hits = 0;
        hitable.onGetHit += () => hits++;
        bare.onGetHit += () => hits++;
        Add<BoosLootController>(b => { b.lootPrefab = Add<Loot>(); b.lootCount = 2; });
        Add<EnemyLootDroper>(d => d.lootDropTransform = d.transform).transform.position = new Vector3(1, 0, 2);
        Host.RunFrames(1);

        bare.GetHit(1);
        hitable.GetHit(4);
        Assert.True(hits == 2 && audio.playCount == 1);
        Assert.Equal("HitReact", enemie.enemieAnims.animator.playedState);
        hitable.GetHit(6);
        Assert.Equal(2, System.Array.FindAll(Object.FindObjectsOfType<Loot>(), l => l.transform.position == new Vector3(1, 0, 2)).Length);

        Host.SetLayer(8, "SpawnLayer");
        var layer = Add<EnemyLayer>(l => l.layeredObjects = new[] { l.gameObject });
        layer.SetSpawnLayer();
        Assert.Equal(8, layer.gameObject.layer);
    }
}
