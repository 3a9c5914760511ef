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
        
    }
    private void UpdateShoot()
    {
        
    }
    private void Shoot()
    {

    }
    private void ThrowBullet()
    {
        
    }
}
