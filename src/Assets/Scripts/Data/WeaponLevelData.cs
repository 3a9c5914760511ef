/*
 * Serializable pair of damage and shot delay for one weapon level.
 */
using System;

[Serializable]
public class WeaponLevelData
{
    public int damage;
    public float shootDelay;
}
