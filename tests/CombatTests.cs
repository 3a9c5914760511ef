/*
 * Builds small combat scenes from bare objects on three layers and checks the damage each one
 * deals. Four cases are covered: a turret that rages only with a clear line to the player and
 * shoots once it is aimed, a bullet that hits the first enemy it overlaps, a radar and shooter
 * that pick the nearest visible enemy, and pooled damage numbers that rise, fade and come back.
 * The helpers give the player and enemies colliders on their layer and 100 health. They also wire
 * each enemy's hit event into its health, so every hit shows up as lost health.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CombatTests
{
    /// <summary>
    /// These layer numbers are used both for objects and for the bit masks built from them, such as
    /// 1 &lt;&lt; PlayerL.
    /// </summary>
    const int PlayerL = 8, WallL = 9, EnemyL = 10;

    static GameObject Obj(Vector3 pos, int layer = -1)
    {
        var go = new GameObject();
        go.transform.position = pos;
        // Only objects given a layer get a collider, so plain helper objects never block rays or
        // take hits.
        if (layer >= 0) { go.layer = layer; go.AddComponent<BoxCollider>(); }
        return go;
    }

    static PlayerHealth Player()
    {
        var hp = Obj(Vector3.zero, PlayerL).AddComponent<PlayerHealth>();
        hp.startHealth = hp.totalHealth = hp.currHealth = hp.restoreHPDelay = 100f;
        hp.healthBar = hp.gameObject.AddComponent<HealthBar>();
        hp.healthBar.currFillMeshRend = hp.healthBar.lastFillMeshRend = hp.gameObject.AddComponent<MeshRenderer>();
        return hp;
    }

    static EnemieHealth Enemy(Vector3 pos)
    {
        var go = Obj(pos, EnemyL);
        var hit = go.AddComponent<EnemyHitable>();
        hit.hitTransform = go.transform;
        var hp = go.AddComponent<EnemieHealth>();
        hp.currentHealth = 100;
        hit.onGetHitUnityEvent.AddListener(hp.GetDamage);
        return hp;
    }

    static DamageDropController Drops()
    {
        var prefab = Obj(Vector3.zero);
        prefab.AddComponent<DamageDrop>().textMesh = prefab.AddComponent<TMPro.TextMeshPro>();
        prefab.SetActive(false);
        var c = Obj(Vector3.zero).AddComponent<DamageDropController>();
        (c.damageDropObj, c.camTransform, c.playerDamageColor, c.feverDamageColor, c.dropTime, c.showPlayerDamage) = (prefab, c.transform, Color.white, Color.yellow, 1f, true);
        c.feverScale = c.dropHeight = 2f;
        c.yDropCurve = AnimationCurve.Linear(0, 0, 1, 1);
        c.fadeCurve = AnimationCurve.Linear(0, 1, 1, 0);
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
        (rot.rotSpeed, rot.rotateTransform) = (360f, go.transform);
        go.AddComponent<Animator>();
        go.AddComponent<TurretShooter>().onShoot.AddListener(go.AddComponent<TurretAnims>().OnBeginAtack);
        return t;
    }

    [Fact]
    public void TurretRagesOnClearRayAndShootsWhenAimed()
    {
        Host.Reset();
        var hp = Player();
        var turret = MakeTurret(new Vector3(0, 0, 5));
        var shooter = turret.GetComponent<TurretShooter>();
        int shots = 0;
        shooter.onShoot.AddListener(() => shots++);
        // The wall sits halfway between the turret and the player, so the first second must leave
        // the turret Normal.
        var wall = Obj(new Vector3(0, 0, 2.5f), WallL);

        Host.RunSeconds(1f);
        Assert.Equal(Turret.RageState.Normal, turret.rageState);
        wall.SetActive(false);
        Host.RunSeconds(0.3f);
        // 0.3 seconds covers several 0.1 second rage checks, so the turret is Raged, but it has
        // not fired yet.
        Assert.True(turret.rageState == Turret.RageState.Raged && shots == 0);
        Host.RunSeconds(1.5f);
        // Three shots at 7 damage leave 100 - 21 = 79 health, and the shoot event also starts the
        // Attack animation.
        Assert.True(shooter.isAimed && shots == 3 && hp.currHealth == 100f - 7 * 3 && turret.GetComponent<Animator>().playedState == "Attack");

        hp.transform.position = new Vector3(0, 0, 20);
        // At 15 units the player is outside the 10 unit rage radius, so the turret goes back to
        // Normal.
        Host.RunSeconds(0.3f);
        Assert.Equal(Turret.RageState.Normal, turret.rageState);

        turret.OnKill();
        // The new turret reuses key t1, and the kill recorded for that key keeps it inactive after
        // its first frame.
        var again = MakeTurret(Vector3.zero);
        Host.RunFrames(1);
        Assert.False(again.gameObject.activeSelf);
    }

    [Fact]
    public void SimpleBulletDamagesFirstEnemyItOverlaps()
    {
        Host.Reset();
        var enemy = Enemy(new Vector3(0, 0, 3));
        var go = Obj(Vector3.zero);
        var bullet = go.AddComponent<SimpleBullet>();
        (bullet.rigidbody, bullet.speed, bullet.damage, bullet.castLayers) = (go.AddComponent<Rigidbody>(), 20f, 8, 1 << EnemyL);
        bullet.checkSphereCollider = go.AddComponent<SphereCollider>();
        Host.RunSeconds(0.2f);
        // The check only asks that the bullet is moving forward at between half of its speed and
        // its full speed.
        Assert.InRange(bullet.rigidbody.velocity.z, 10f, 20f); // speeds up to its speed

        Host.RunSeconds(3f);
        // The enemy 3 units ahead takes the bullet's 8 damage, leaving 92, and the bullet object
        // is destroyed, which Unity's null comparison reports.
        Assert.True(enemy.currentHealth == 92 && bullet == null);
    }

    [Fact]
    public void RadarSkipsHiddenTargetsShooterHitsClosest()
    {
        Host.Reset();
        var shooter = Player().gameObject.AddComponent<PlayerShooter>();
        var radar = shooter.gameObject.AddComponent<DetectRadar>();
        radar.viewMeshFilter = radar.gameObject.AddComponent<MeshFilter>();
        (radar.viewRadius, radar.viewAngle, radar.meshResolution, radar.edgeResolveIterations, radar.edgeDstThreshold) = (10f, 120f, 0.1f, 4, 0.5f);
        (radar.targetMask, radar.obstacleMask) = (1 << EnemyL, 1 << WallL);
        (shooter.playerEnemiesRadar, shooter.handAimingTransform, shooter.handAimingSpeed, shooter.aimingTime) = (radar, Obj(Vector3.zero).transform, 10f, 0.5f);
        // weaponLevel 1 selects the second entry: 5 damage every 0.3 seconds.
        shooter.weaponData = new WeaponData { weaponLevel = 1, weaponLevelDatas = new[] {
            new WeaponLevelData { damage = 1, shootDelay = 1f }, new WeaponLevelData { damage = 5, shootDelay = 0.3f } } };
        Obj(new Vector3(-1.5f, 0, 1.5f), WallL);
        var near = Enemy(new Vector3(0, 0, 4));
        var far = Enemy(new Vector3(2, 0, 6));
        // Of the five enemies, (0,0,-2) is behind the 120 degree view, (-3,0,3) lies straight
        // behind the wall at (-1.5,0,1.5), and (0,0,15) is past the 10 unit radius, so only two
        // are visible.
        Enemy(new Vector3(0, 0, -2));
        Enemy(new Vector3(-3, 0, 3));
        Enemy(new Vector3(0, 0, 15));

        Host.RunSeconds(0.5f);
        Assert.Equal(new[] { near.transform, far.transform }, radar.visibleTargets.OrderBy(t => t.position.z));
        // The closest visible enemy is picked, and after 0.5 seconds the hand does not yet count
        // as aimed.
        Assert.True(shooter.enemyHitable == near.GetComponent<EnemyHitable>() && !shooter.isAimed);
        Assert.NotEmpty(radar.viewMeshFilter.mesh.triangles);
        Host.RunSeconds(1f);
        // Over the next second, three shots of 5 leave the near enemy at 85, and the farther one
        // is never hit.
        Assert.True(near.currentHealth == 100 - 5 * 3 && far.currentHealth == 100);
    }

    [Fact]
    public void DamageNumberRisesFadesAndReturnsToPool()
    {
        Host.Reset();
        var c = Drops();
        Host.RunFrames(1);

        c.DropNew(Vector3.zero, 12, true, false);
        Assert.Empty(Shown(c));
        // The flags (true, false) show nothing, while (false, true) shows one drop with text 12,
        // in fever yellow and at twice the scale.
        c.DropNew(Vector3.zero, 12, false, true);
        var drop = Shown(c).Single();
        Assert.True(drop.textMesh.text == "12" && drop.textMesh.color.g == Color.yellow.g && drop.transform.localScale.x == 2f);
        Host.RunSeconds(0.5f);
        // Halfway through the one second drop, the linear curves put it about 1 of its 2 units up
        // and at about half alpha.
        Assert.True(drop.transform.position.y > 0.5f && drop.textMesh.color.a < 0.6f);
        Host.RunSeconds(0.6f);
        // Once the drop time is over it is deactivated, which returns it to the pool rather than
        // destroying it.
        Assert.False(drop.gameObject.activeSelf);

        var dmg = c.gameObject.AddComponent<Damagable>();
        for (int i = 0; i < 10; i++) dmg.GetDamage(i);
        // Ten hits with none finished need ten drops; ten in total means the drop returned earlier
        // was reused and nine new ones were made.
        Assert.True(Shown(c).Length == 10 && c.GetComponentsInChildren<DamageDrop>(true).Length == 10);
        // Damage that comes through Damagable shows at normal scale and in white.
        Assert.All(Shown(c), d => Assert.True(d.transform.localScale.x == 1f && d.textMesh.color.g == 1f));
    }
}
