/*
 * Picks the nearest target reported by a radar, turns a hand toward it and deals weapon damage at
 * a per-level delay. Start hooks FindClosestTarget to the radar's onDetect, which sets the target,
 * hit component and aim point. Update then runs the target check, aim progress, hand rotation,
 * readiness and shot in that order, so a shot uses this frame's aim state.
 */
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
		PlayerShooter.instance = this;
	}

	private void Start()
	{
		this.playerEnemiesRadar.onDetect += delegate
		{
			this.FindClosestTarget();
		};
		this.playerEnemiesRadar.SetActiveRadar(true);
	}

	private void Update()
	{
		this.UpdateTarget();
		this.UpdateAiming();
		this.UpdateAimingAnim();
		this.UpdateCanShoot();
		this.UpdateShoot();
	}

	private void UpdateTarget()
	{
		this.hasTarget = this.detectedTransform != null;
	}

	private void UpdateAiming()
	{
		// Progress moves at 1/aimingTime per second; with aimingTime 0.5 it goes from 0 to 1 in
		// half a second while a target is held.
		this.aimingT = Mathf.MoveTowards(this.aimingT, this.hasTarget ? 1f : 0f, Time.deltaTime / this.aimingTime);
		this.isAimed = this.hasTarget && this.aimingT >= 1f;
	}

	private void UpdateAimingAnim()
	{
		if (!this.hasTarget)
		{
			return;
		}
		Quaternion aim = Quaternion.LookRotation(this.shootTarget.position - this.handAimingTransform.position);
		this.handAimingTransform.rotation = Quaternion.Slerp(this.handAimingTransform.rotation, aim, this.handAimingSpeed * Time.deltaTime);
	}

	private void UpdateCanShoot()
	{
		// The timer keeps growing while not aimed, so the first shot can fire as soon as aiming
		// completes.
		this.shootD += Time.deltaTime;
		this.canShoot = this.isAimed && this.shootD >= this.weaponData.weaponLevelDatas[this.weaponData.weaponLevel].shootDelay;
	}

	private void UpdateShoot()
	{
		if (this.canShoot)
		{
			this.Shoot();
		}
	}

	private void Shoot()
	{
		this.shootD = 0f;
		this.enemyHitable.GetHit(this.weaponData.weaponLevelDatas[this.weaponData.weaponLevel].damage);
	}

	private void FindClosestTarget()
	{
		Transform closest = null;
		float closestDist = float.MaxValue;
		foreach (Transform target in this.playerEnemiesRadar.visibleTargets)
		{
			float dist = Vector3.Distance(base.transform.position, target.position);
			if (dist < closestDist)
			{
				closest = target;
				closestDist = dist;
			}
		}
		// Re-detecting the same closest target keeps the current aim progress; only a change
		// restarts aiming.
		if (closest == this.detectedTransform)
		{
			return;
		}
		this.detectedTransform = closest;
		this.aimingT = 0f;
		// The hit component is searched on the target and its parents.
		this.enemyHitable = closest != null ? closest.GetComponentInParent<EnemyHitable>() : null;
		this.shootTarget = this.enemyHitable != null ? this.enemyHitable.hitTransform : null;
	}
}
