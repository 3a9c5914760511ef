using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

public class CombatTests
{
    const int PlayerL = 8, WallL = 9, EnemyL = 10;

    static GameObject Obj(Vector3 pos, Transform parent = null, int layer = -1)
    {
        var go = new GameObject();
        go.transform.SetParent(parent);
        go.transform.position = pos;
        if (layer >= 0) { go.layer = layer; go.AddComponent<BoxCollider>(); }
        return go;
    }

    static PlayerHealth Player()
    {
        var go = Obj(Vector3.zero, null, PlayerL);
        go.AddComponent<PlayerShooter>().enabled = false;
        var hp = go.AddComponent<PlayerHealth>();
        hp.startHealth = hp.totalHealth = hp.currHealth = hp.restoreHPDelay = 100f;
        hp.healthBar = go.AddComponent<HealthBar>();
        hp.healthBar.currFillMeshRend = hp.healthBar.lastFillMeshRend = go.AddComponent<MeshRenderer>();
        hp.hitTransform = go.transform;
        hp.onDie = new UnityEvent();
        return hp;
    }

    static EnemieHealth Enemy(Vector3 pos)
    {
        var go = Obj(pos, null, EnemyL);
        var hit = go.AddComponent<EnemyHitable>();
        hit.hitTransform = go.transform;
        hit.onGetHitUnityEvent = new UnityEvent<int>();
        var hp = go.AddComponent<EnemieHealth>();
        hp.currHealth = 100;
        hit.onGetHitUnityEvent.AddListener(hp.GetDamage);
        hit.onGetHitUnityEvent.AddListener(go.AddComponent<Damagable>().GetDamage);
        return hp;
    }

    static DamageDropController Drops()
    {
        var prefab = Obj(Vector3.zero);
        prefab.AddComponent<DamageDrop>().textMesh = prefab.AddComponent<TMPro.TextMeshPro>();
        prefab.SetActive(false);
        var c = Obj(Vector3.zero).AddComponent<DamageDropController>();
        c.damageDropObj = prefab;
        (c.playerDamageColor, c.feverDamageColor, c.enemyDamageColor) = (Color.white, Color.yellow, Color.red);
        c.feverScale = c.dropHeight = 2f;
        c.dropTime = 1f;
        c.showPlayerDamage = c.showEnemiesDamage = true;
        c.yDropCurve = AnimationCurve.Linear(0, 0, 1, 1);
        c.fadeCurve = AnimationCurve.Linear(0, 1, 1, 0);
        c.camTransform = c.transform;
        return c;
    }

    static DamageDrop[] Shown(DamageDropController c) =>
        c.GetComponentsInChildren<DamageDrop>(true).Where(d => d.gameObject.activeSelf).ToArray();

    static Turret MakeTurret(Vector3 pos)
    {
        var go = Obj(pos);
        var s = go.AddComponent<TurretSettings>();
        (s.rageRadius, s.hitAngle, s.attackDelay, s.damageValue) = (10f, 5f, 0.5f, 7);
        var t = go.AddComponent<Turret>();
        (t.key, t.turretSettings) = ("t1", s);
        var raging = go.AddComponent<TurretRaging>();
        (raging.rayLayer, raging.playerLayer, raging.rageUpdateDelay) = ((1 << PlayerL) | (1 << WallL), 1 << PlayerL, 0.1f);
        var rot = go.AddComponent<TurretRotator>();
        (rot.rotSpeed, rot.rotateTransform) = (360f, Obj(pos, go.transform).transform);
        go.AddComponent<Animator>();
        go.AddComponent<TurretShooter>().onShoot = new UnityEvent();
        t.GetComponent<TurretShooter>().onShoot.AddListener(go.AddComponent<TurretAnims>().OnBeginAtack);
        return t;
    }

    [Fact]
    public void TurretRagesOnClearRayInRadiusAndShootsWhenAimedAndCooled()
    {
        Host.Reset();
        var hp = Player();
        var drops = Drops();
        var turret = MakeTurret(new Vector3(0, 0, 5));
        var shooter = turret.GetComponent<TurretShooter>();
        int shots = 0;
        shooter.onShoot.AddListener(() => shots++);
        var wall = Obj(new Vector3(0, 0, 2.5f), null, WallL);

        Host.RunSeconds(1f);
        Assert.Equal(Turret.RageState.Normal, turret.rageState);
        wall.SetActive(false);
        Host.RunSeconds(0.3f);
        Assert.Equal(Turret.RageState.Raged, turret.rageState);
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
        var go = Obj(Vector3.zero);
        go.AddComponent<Rigidbody>();
        var bullet = go.AddComponent<SimpleBullet>();
        (bullet.speed, bullet.damage, bullet.castLayers) = (100f, 8, 1 << EnemyL);
        bullet.checkSphereCollider = go.AddComponent<SphereCollider>();

        Host.RunSeconds(3f);
        Assert.Equal(92, enemy.currHealth);
        Assert.True(bullet == null);
    }

    [Fact]
    public void RadarDropsHiddenTargetsShooterHitsClosestWhenAimedAndCooled()
    {
        Host.Reset();
        var drops = Drops();
        var shooter = Player().GetComponent<PlayerShooter>();
        var radar = Obj(Vector3.zero, shooter.transform).AddComponent<DetectRadar>();
        radar.viewMeshFilter = radar.gameObject.AddComponent<MeshFilter>();
        (radar.viewRadius, radar.viewAngle, radar.meshResolution) = (10f, 120f, 0.1f);
        (radar.edgeResolveIterations, radar.edgeDstThreshold) = (4, 0.5f);
        (radar.targetMask, radar.obstacleMask) = (1 << EnemyL, 1 << WallL);
        shooter.playerEnemiesRadar = radar;
        shooter.handAimingTransform = Obj(Vector3.zero, shooter.transform).transform;
        (shooter.handAimingSpeed, shooter.aimingTime) = (10f, 0.5f);
        shooter.weaponData = new WeaponData { weaponLevel = 1, weaponLevelDatas = new[] {
            new WeaponLevelData { damage = 1, shootDelay = 1f }, new WeaponLevelData { damage = 5, shootDelay = 0.3f } } };
        Obj(new Vector3(-1.5f, 0, 1.5f), null, WallL);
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
        Assert.True(drop.transform.position.y > 0.5f && drop.textMesh.color.a < 0.6f);
        Host.RunSeconds(0.6f);
        Assert.False(drop.gameObject.activeSelf);

        for (int i = 0; i < 10; i++) c.DropNew(Vector3.zero, i, false, false);
        Assert.Equal(10, c.GetComponentsInChildren<DamageDrop>(true).Length);
        Assert.All(Shown(c), d => Assert.Equal(1f, d.transform.localScale.x));
    }
}
