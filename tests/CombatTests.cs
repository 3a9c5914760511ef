using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

public class CombatTests
{
    const int PlayerL = 8, WallL = 9, EnemyL = 10;

    static GameObject Obj(string name, Vector3 pos, Transform parent = null, int layer = 0)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.position = pos;
        go.layer = layer;
        return go;
    }

    static GameObject Box(string name, Vector3 pos, int layer)
    {
        var go = Obj(name, pos, null, layer);
        go.AddComponent<BoxCollider>();
        return go;
    }

    // The player as a scene holds it: collider, shooter (disabled here), health with its bar and hit point.
    static PlayerHealth Player(Vector3 pos)
    {
        var go = Box("Player", pos, PlayerL);
        go.SetActive(false);
        go.AddComponent<PlayerShooter>().enabled = false;
        var hp = go.AddComponent<PlayerHealth>();
        hp.startHealth = hp.totalHealth = hp.currHealth = 100f;
        hp.restoreHPDelay = 100f;
        hp.healthBar = Obj("Bar", pos).AddComponent<HealthBar>();
        hp.healthBar.currFillMeshRend = hp.healthBar.lastFillMeshRend = hp.healthBar.gameObject.AddComponent<MeshRenderer>();
        hp.hitTransform = go.transform;
        hp.onDie = new UnityEvent();
        go.SetActive(true);
        return hp;
    }

    static DamageDropController Drops()
    {
        var prefab = Obj("DropPrefab", Vector3.zero);
        prefab.AddComponent<DamageDrop>().textMesh = prefab.AddComponent<TMPro.TextMeshPro>();
        prefab.SetActive(false);
        var c = Obj("Drops", Vector3.zero).AddComponent<DamageDropController>();
        c.damageDropObj = prefab;
        c.playerDamageColor = Color.white; c.feverDamageColor = Color.yellow; c.enemyDamageColor = Color.red;
        c.feverScale = 2f; c.showPlayerDamage = c.showEnemiesDamage = true;
        c.dropTime = 1f; c.dropHeight = 2f; c.dropDistance = 1f;
        c.yDropCurve = AnimationCurve.Linear(0, 0, 1, 1);
        c.fadeCurve = AnimationCurve.Linear(0, 1, 1, 0);
        c.camTransform = Obj("Cam", Vector3.zero).transform;
        return c;
    }

    static DamageDrop[] Shown(DamageDropController c) =>
        c.GetComponentsInChildren<DamageDrop>(true).Where(d => d.gameObject.activeSelf).ToArray();

    static Turret MakeTurret(Vector3 pos)
    {
        var go = Obj("Turret", pos);
        go.SetActive(false);
        var s = go.AddComponent<TurretSettings>();
        s.rageRadius = 10f; s.hitAngle = 5f; s.attackDelay = 0.5f; s.damageValue = 7;
        var t = go.AddComponent<Turret>();
        t.key = "t1"; t.turretSettings = s;
        var raging = go.AddComponent<TurretRaging>();
        raging.rayLayer = (1 << PlayerL) | (1 << WallL); raging.playerLayer = 1 << PlayerL; raging.rageUpdateDelay = 0.1f;
        var rot = go.AddComponent<TurretRotator>();
        rot.rotSpeed = 360f; rot.rotateTransform = Obj("Head", pos, go.transform).transform;
        var shooter = go.AddComponent<TurretShooter>();
        shooter.onShoot = new UnityEvent();
        Obj("Model", pos, go.transform).AddComponent<Animator>();
        shooter.onShoot.AddListener(go.AddComponent<TurretAnims>().OnBeginAtack);
        go.SetActive(true);
        return t;
    }

    [Fact]
    public void TurretRagesOnClearRayInRadiusThenShootsWhenAimedAndCooled()
    {
        Host.Reset();
        var hp = Player(Vector3.zero);
        var drops = Drops();
        var turret = MakeTurret(new Vector3(0, 0, 5));
        var shooter = turret.GetComponent<TurretShooter>();
        int shots = 0;
        shooter.onShoot.AddListener(() => shots++);
        var wall = Box("Wall", new Vector3(0, 0, 2.5f), WallL);

        Host.RunSeconds(1f);
        Assert.Equal(Turret.RageState.Normal, turret.rageState);
        wall.SetActive(false);
        Host.RunSeconds(0.3f);
        Assert.Equal(Turret.RageState.Raged, turret.rageState);
        Assert.False(shooter.isAimed);
        Assert.Equal(0, shots);

        Host.RunSeconds(1.5f);
        Assert.True(shooter.isAimed);
        Assert.Equal(3, shots);
        Assert.Equal(100f - 7 * 3, hp.currHealth);
        Assert.Equal("Attack", turret.GetComponentInChildren<Animator>().playedState);
        Assert.All(Shown(drops), d => Assert.Equal(Color.red.r, d.textMesh.color.r));
        Assert.Equal("7", Shown(drops)[0].textMesh.text);

        hp.transform.position = new Vector3(0, 0, 20);
        Host.RunSeconds(0.3f);
        Assert.Equal(Turret.RageState.Normal, turret.rageState);

        turret.OnKill();
        var again = MakeTurret(Vector3.zero);
        Host.RunFrames(1);
        Assert.False(again.gameObject.activeSelf);
    }

    [Fact]
    public void SimpleBulletFliesAndDamagesFirstEnemyItOverlaps()
    {
        Host.Reset();
        var enemy = Box("Enemy", new Vector3(0, 0, 3), EnemyL).AddComponent<EnemieHealth>();
        enemy.currHealth = 20;
        var go = Obj("Bullet", Vector3.zero);
        go.AddComponent<Rigidbody>();
        var bullet = go.AddComponent<SimpleBullet>();
        bullet.speed = 100f; bullet.damage = 8; bullet.castLayers = 1 << EnemyL;
        bullet.checkSphereCollider = go.AddComponent<SphereCollider>();
        bullet.checkSphereCollider.radius = 0.2f;

        Host.RunSeconds(3f);
        Assert.Equal(12, enemy.currHealth);
        Assert.True(bullet == null);
    }

    static EnemyHitable Enemy(Vector3 pos, EnemieHealth[] health, int i)
    {
        var go = Box("Enemy" + i, pos, EnemyL);
        var hit = go.AddComponent<EnemyHitable>();
        hit.hitTransform = go.transform;
        hit.onGetHitUnityEvent = new UnityEvent<int>();
        health[i] = go.AddComponent<EnemieHealth>();
        health[i].currHealth = 100;
        hit.onGetHitUnityEvent.AddListener(health[i].GetDamage);
        hit.onGetHitUnityEvent.AddListener(go.AddComponent<Damagable>().GetDamage);
        return hit;
    }

    [Fact]
    public void RadarKeepsVisibleTargetsAndShooterHitsClosestAfterAimAndCooldown()
    {
        Host.Reset();
        var drops = Drops();
        var shooter = Player(Vector3.zero).GetComponent<PlayerShooter>();
        var radar = Obj("Radar", Vector3.zero, shooter.transform).AddComponent<DetectRadar>();
        radar.viewMeshFilter = radar.gameObject.AddComponent<MeshFilter>();
        radar.viewRadius = 10f; radar.viewAngle = 120f; radar.meshResolution = 0.1f;
        radar.edgeResolveIterations = 4; radar.edgeDstThreshold = 0.5f;
        radar.targetMask = 1 << EnemyL; radar.obstacleMask = 1 << WallL;
        shooter.playerEnemiesRadar = radar;
        shooter.handAimingTransform = Obj("Hand", Vector3.zero, shooter.transform).transform;
        shooter.handAimingSpeed = 10f; shooter.aimingTime = 0.5f;
        shooter.weaponData = new WeaponData { weaponLevel = 1, weaponLevelDatas = new[] {
            new WeaponLevelData { damage = 1, shootDelay = 1f }, new WeaponLevelData { damage = 5, shootDelay = 0.3f } } };
        Box("Wall", new Vector3(-1.5f, 0, 1.5f), WallL);
        var hp = new EnemieHealth[5];
        var near = Enemy(new Vector3(0, 0, 4), hp, 0);
        var far = Enemy(new Vector3(2, 0, 6), hp, 1);
        Enemy(new Vector3(0, 0, -2), hp, 2);   // behind: outside the angle
        Enemy(new Vector3(-3, 0, 3), hp, 3);   // behind the wall
        Enemy(new Vector3(0, 0, 15), hp, 4);   // outside the radius
        int detections = 0;
        radar.onDetect += _ => detections++;
        shooter.enabled = true;

        Host.RunSeconds(0.5f);
        Assert.True(detections > 0);
        Assert.Equal(new[] { near.transform, far.transform }, radar.visibleTargets.OrderBy(t => t.position.z));
        Assert.Same(near, shooter.enemyHitable);
        Assert.False(shooter.isAimed);
        Assert.Equal(100, hp[0].currHealth);
        Assert.NotEmpty(radar.viewMeshFilter.mesh.triangles);

        Host.RunSeconds(1f);
        Assert.True(shooter.isAimed);
        Assert.Equal(100 - 5 * 3, hp[0].currHealth);
        Assert.True(hp.Skip(1).All(h => h.currHealth == 100));
        Assert.Equal(Color.white.g, Shown(drops)[0].textMesh.color.g);
    }

    [Fact]
    public void DamageNumberTakesSideColourRisesFadesAndReturnsToPool()
    {
        Host.Reset();
        var c = Drops();
        c.showEnemiesDamage = false;
        Host.RunFrames(1);
        Assert.Empty(Shown(c));

        c.DropNew(Vector3.zero, 12, true, false);
        Assert.Empty(Shown(c));
        c.DropNew(Vector3.zero, 12, false, true);
        var drop = Shown(c).Single();
        Assert.Equal("12", drop.textMesh.text);
        Assert.Equal(Color.yellow.g, drop.textMesh.color.g);
        Assert.Equal(2f, drop.transform.localScale.x);

        Host.RunSeconds(0.5f);
        Assert.True(drop.transform.position.y > 0.5f);
        Assert.True(drop.textMesh.color.a < 0.6f);
        Host.RunSeconds(0.6f);
        Assert.False(drop.gameObject.activeSelf);

        for (int i = 0; i < 10; i++) c.DropNew(Vector3.zero, i, false, false);
        Assert.Equal(10, c.GetComponentsInChildren<DamageDrop>(true).Length);
        Assert.All(Shown(c), d => Assert.Equal(1f, d.transform.localScale.x));
    }
}
