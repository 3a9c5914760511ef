/*
 * Holds one weapon's type, current level, open flag and per-level data array. WeaponType lists the
 * four weapons.
 */
using System;
using UnityEngine;

[Serializable]
public class WeaponData
{
    public WeaponType weaponType;

    [Space(5)]
    public int weaponLevel;
    public bool isOpen;

    [Space(10)]
    public WeaponLevelData[] weaponLevelDatas;

    public enum WeaponType
    {
        Gun,
        MicroSMG,
        ARiffle,
        Shotgun,
    }
}
