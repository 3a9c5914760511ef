using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public struct EnemiePoolData
{
    public EnemieData.EnemieType enemieType;
    public Queue<Enemie> enemiesQueue;
}
