/*
 * Each frame adds to the time since the last shot. The turret counts as aimed when it is raged and
 * the player lies within hitAngle of the rotator's flattened forward. It fires once it is aimed
 * and attackDelay has passed. Firing resets the timer, raises onShoot and applies damageValue
 * straight to the player.
 */
using UltEvents;
using UnityEngine;
using UnityEngine.Events;

public class TurretShooter : MonoBehaviour
{
    public Transform shootTransform;
    [Space(15)]
    [Header("Events")]
    public UnityEvent onShoot;
    [Space(15), Header("Debug")]
    public bool isAimed;
    [Space(5)]
    public bool canShoot;
    public float shootD;
    private Turret turret;
    private TurretRotator turretRotator;

    private void Start()
    {
        turret = GetComponent<Turret>();
        turretRotator = GetComponent<TurretRotator>();
    }
    private void Update()
    {
        UpdateAiming();
    }
    private void UpdateAiming()
    {
        UpdateCanShoot();
        UpdateShoot();
    }
    private void UpdateCanShoot()
    {
        // The timer keeps growing while the turret is not aimed, so a turret that has already
        // waited past attackDelay fires on its first aimed frame.
        shootD += Time.deltaTime;
        Vector3 toPlayer = PlayerHealth.instance.transform.position - turretRotator.rotateTransform.position;
        toPlayer.y = 0f;
        isAimed = turret.rageState == Turret.RageState.Raged
            && Vector3.Angle(turretRotator.rotateTransform.forward, toPlayer) <= turret.turretSettings.hitAngle;
        canShoot = isAimed && shootD >= turret.turretSettings.attackDelay;
    }
    private void UpdateShoot()
    {
        if (canShoot) Shoot();
    }
    private void Shoot()
    {
        shootD = 0f;
        onShoot.Invoke();
        ThrowBullet();
    }
    private void ThrowBullet()
    {
        PlayerHealth.instance.GetDamage(turret.turretSettings.damageValue);
    }
}
