/*
 * ReadSpawners replaces the list with the active EnemieSpawners on this object and its children.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemieSpawnerEditor : MonoBehaviour
{
    public BezierCurve bezierCurve;
    public List<EnemieSpawner> enemieSpawners;

    public void ReadSpawners()
    {
        enemieSpawners = new List<EnemieSpawner>(GetComponentsInChildren<EnemieSpawner>());
    }
}
