/*
 * Pairs a weapon type with its maximum upgrade level.
 */
using UnityEngine;

[System.Serializable]
public struct UpgradeLimitSettings
{
    public WeaponData.WeaponType weaponType;
    public int maxLvl;
}
