using System;
using UnityEngine;

[Serializable]
public struct EnemySpawnData
{
    public EnemieData.EnemieType enemieType;
    public int maxCount;
    [Space(5)]
    public float respawnDelay;
}
