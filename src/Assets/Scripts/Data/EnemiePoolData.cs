/*
 * Pairs an enemy type with a queue of Enemie instances and the GameObject they come from.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class EnemiePoolData
{
    public EnemieData.EnemieType enemieType;
    public Queue<Enemie> Pool = new Queue<Enemie>();
    public GameObject sourceObj;
}
