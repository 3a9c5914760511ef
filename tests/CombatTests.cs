using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

public class CombatTests
{
    const int PlayerL = 8, WallL = 9, EnemyL = 10;

    static GameObject Obj(string name, Vector3 pos, Transform parent = null)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.position = pos;
        return go;
    }

    static GameObject Box(string name, Vector3 pos, int layer)
    {
        var go = Obj(name, pos);
        go.layer = layer;
        go.AddComponent<BoxCollider>();
        return go;
    }

    static PlayerHealth Player(Vector3 pos)
    {
        var go = Box("Player", pos, PlayerL);
        go.AddComponent<PlayerShooter>().enabled = false;
        var hp = go.AddComponent<PlayerHealth>();
        hp.startHealth = hp.totalHealth = hp.currHealth = 100f;
        hp.restoreHPDelay = 100f;
        hp.healthBar = go.AddComponent<HealthBar>();
        hp.healthBar.currFillMeshRend = hp.healthBar.lastFillMeshRend = go.AddComponent<MeshRenderer>();
        hp.hitTransform = go.transform;
        hp.onDie = new UnityEvent();
        return hp;
    }

    static DamageDropController Drops()
    {
        var prefab = Obj("DropPrefab", Vector3.zero);
        prefab.AddComponent<DamageDrop>().textMesh = prefab.AddComponent<TMPro.TextMeshPro>();
        prefab.SetActive(false);
        var c = Obj("Drops", Vector3.zero).AddComponent<DamageDropController>();
        c.damageDropObj = prefab;
        (c.playerDamageColor, c.feverDamageColor, c.enemyDamageColor) = (Color.white, Color.yellow, Color.red);
        c.feverScale = c.dropHeight = 2f; c.dropTime = c.dropDistance = 1f;
        c.showPlayerDamage = c.showEnemiesDamage = true;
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
        var s = go.AddComponent<TurretSettings>();
        s.rageRadius = 10f; s.hitAngle = 5f; s.attackDelay = 0.5f; s.damageValue = 7;
        var t = go.AddComponent<Turret>();
        t.key = "t1"; t.turretSettings = s;
        var raging = go.AddComponent<TurretRaging>();
        raging.rayLayer = (1 << PlayerL) | (1 << WallL); raging.playerLayer = 1 << PlayerL; raging.rageUpdateDelay = 0.1f;
        var rot = go.AddComponent<TurretRotator>();
        rot.rotSpeed = 360f; rot.rotateTransform = Obj("Head", pos, go.transform).transform;
        go.AddComponent<Animator>();
        go.AddComponent<TurretShooter>().onShoot = new UnityEvent();
        t.GetComponent<TurretShooter>().onShoot.AddListener(go.AddComponent<TurretAnims>().OnBeginAtack);
        return t;
    }

    [Fact]
    public void TurretRagesOnClearRayInRadiusAndShootsWhenAimedAndCooled()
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
        Assert.Equal("Attack", turret.GetComponent<Animator>().playedState);
        Assert.Equal(Color.red.g, Shown(drops)[0].textMesh.color.g);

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
        var enemy = Enemy(new Vector3(0, 0, 3));
        var go = Obj("Bullet", Vector3.zero);
        go.AddComponent<Rigidbody>();
        var bullet = go.AddComponent<SimpleBullet>();
        bullet.speed = 100f; bullet.damage = 8; bullet.castLayers = 1 << EnemyL;
        bullet.checkSphereCollider = go.AddComponent<SphereCollider>();
        bullet.checkSphereCollider.radius = 0.2f;

        Host.RunSeconds(3f);
        Assert.Equal(92, enemy.currHealth);
        Assert.True(bullet == null);
    }

    static EnemieHealth Enemy(Vector3 pos)
    {
        var go = Box("Enemy", pos, EnemyL);
        var hit = go.AddComponent<EnemyHitable>();
        hit.hitTransform = go.transform;
        hit.onGetHitUnityEvent = new UnityEvent<int>();
        var hp = go.AddComponent<EnemieHealth>();
        hp.currHealth = 100;
        hit.onGetHitUnityEvent.AddListener(hp.GetDamage);
        hit.onGetHitUnityEvent.AddListener(go.AddComponent<Damagable>().GetDamage);
        return hp;
    }

    [Fact]
    public void RadarDropsHiddenTargetsShooterHitsClosestWhenAimedAndCooled()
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
        var near = Enemy(new Vector3(0, 0, 4));
        var far = Enemy(new Vector3(2, 0, 6));
        Enemy(new Vector3(0, 0, -2));   // outside the angle
        Enemy(new Vector3(-3, 0, 3));   // behind the wall
        Enemy(new Vector3(0, 0, 15));   // outside the radius
        shooter.enabled = true;

        Host.RunSeconds(0.5f);
        Assert.Equal(new[] { near.transform, far.transform }, radar.visibleTargets.OrderBy(t => t.position.z));
        Assert.Same(near.GetComponent<EnemyHitable>(), shooter.enemyHitable);
        Assert.False(shooter.isAimed);
        Assert.NotEmpty(radar.viewMeshFilter.mesh.triangles);

        Host.RunSeconds(1f);
        Assert.True(shooter.isAimed);
        Assert.Equal(100 - 5 * 3, near.currHealth);
        Assert.Equal(100, far.currHealth);
        Assert.Equal(Color.white.g, Shown(drops)[0].textMesh.color.g);
    }

    [Fact]
    public void DamageNumberTakesSideColourRisesFadesAndReturnsToPool()
    {
        Host.Reset();
        var c = Drops();
        c.showEnemiesDamage = false;
        Host.RunFrames(1);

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
