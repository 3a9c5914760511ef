/*
 * Holds a turret's rage radius, attack timing, bullet type, damage, health and drop loot as
 * inspector fields on a component, much like the matching fields in EnemieData.
 */
using UnityEngine;

public class TurretSettings : MonoBehaviour
{
    [Header("RageSettings")]
    public float rageRadius;

    [Space(10)]
    [Header("AttackSettings")]
    public float hitAngle;
    public float attackTime;
    public float attackDelay;
    public float attackSpeed;

    public BulletData.BulletType bulletType;

    [Space(10)]
    [Header("Stats")]
    public int damageValue;
    public int healthAmount;
    [Header("Loot")]
    [Space(10)]
    public DropLootData[] dropLootDatas;
}
