/*
 * A scene component that describes spawning: a Bezier curve and a timing curve, the enemy type and
 * count, a spawn time, an animator key and three start delays.
 */
using UnityEngine;

public class SpawnSettings : MonoBehaviour
{
        [Header("SpawnPoses")]
        public BezierCurve bezierCurve;
        public AnimationCurve spawnCurve;

    [Space(15)]
    [Header("SpawnSettings")]
    public float spawnTime = 3f;
    public string animKey;
    public EnemieData.EnemieType enemieType;
    public int spawnAmount;
    public float startSpawnBeginDelay;
    public float startSpawnDelay;
    public float startSpawnDelayBetweenTypes;
}
