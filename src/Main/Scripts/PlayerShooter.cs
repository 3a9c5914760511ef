using UltEvents;
using UnityEngine;

public class PlayerShooter : MonoBehaviour
{
	[Header("Radar")]
	[Space(15f)]
	public DetectRadar playerEnemiesRadar;

	[Header("WeaponData")]
	[Space(15f)]
	public WeaponData.WeaponType weaponType;

	public WeaponData weaponData;

	[Header("Aiming")]
	[Space(15f)]
	public Transform handAimingTransform;

	public float handAimingSpeed;

	public float aimingTime;

	[Header("Debug")]
	[Space(15f)]
	public bool hasTarget;

	public bool isAimed;

	[Space(5f)]
	public bool canShoot;

	public float shootD;

	[Space(5f)]
	public Transform detectedTransform;

	public Transform shootTarget;

	public EnemyHitable enemyHitable;

	[Range(0f, 1f)]
	[Space(5f)]
	public float aimingT;

	public static PlayerShooter instance;

	private PlayerAnimsController playerAnimsController;

	private void Awake()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void UpdateTarget()
	{
	}

	private void UpdateAiming()
	{
	}

	private void UpdateAimingAnim()
	{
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

	private void FindClosestTarget()
	{
	}
}
