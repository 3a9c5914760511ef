/*
 * Pools damage-number objects and hands them out. Awake publishes the static instance, and Start
 * prefills the queue with ten hidden copies of the prefab parented to this object. DropNew takes a
 * pooled copy, or makes a new one when the queue is empty, then colours, scales and launches it.
 * Finished drops give themselves back through Enqueue. DropNew and Enqueue rely on Start having
 * run, because the queue is created there.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class DamageDropController : MonoBehaviour
{
    public static DamageDropController instance;

    public GameObject damageDropObj;

    [Header("TextSettings")]
    [Space(15)]
    public Color playerDamageColor;
    public Color feverDamageColor;
    public float feverScale;

    public Color enemyDamageColor;

    [Header("DropTriggers")]    
    [Space(15)]
    public bool showEnemiesDamage;
    public bool showPlayerDamage;

    [Header("DropSettings")]   
    [Space(15)]
    public float dropTime;
    public float dropDistance;
    public float dropHeight;

    public AnimationCurve yDropCurve;
    public AnimationCurve fadeCurve;
    public Transform camTransform;

    private Queue<DamageDrop> damageDropsQueue;

    private void Awake()
    {
        instance = this;
    }

    void Start()
    {
        PreSpawnOnStart();
    }

    private void PreSpawnOnStart()
    {
        damageDropsQueue = new Queue<DamageDrop>();
        for (int i = 0; i < 10; i++)
        {
            DamageDrop damageDrop = GetNewDamageDrop();
            damageDrop.SetActive(false);
            Enqueue(damageDrop);
        }
    }

    public void DropNew(Vector3 startPos, int damageAmount, bool isEnemy, bool fevered)
    {
        // The flag is chosen by source. For example, an enemy hit with showEnemiesDamage false
        // returns without taking anything from the pool.
        if (isEnemy ? !showEnemiesDamage : !showPlayerDamage) return;

        DamageDrop damageDrop = damageDropsQueue.Count > 0 ? damageDropsQueue.Dequeue() : GetNewDamageDrop();
        // Enemy colour takes precedence, so feverDamageColor applies only to non-enemy hits.
        Color color = isEnemy ? enemyDamageColor : fevered ? feverDamageColor : playerDamageColor;
        // Scale depends only on fevered, so a fevered enemy hit still gets feverScale, shown in
        // the enemy colour.
        damageDrop.SetData(damageAmount, color, fevered ? feverScale : 1f);
        damageDrop.SetDrop(startPos);
    }

    private DamageDrop GetNewDamageDrop()
    {
        // New copies become children of this controller, and the prefab must carry a DamageDrop
        // component.
        return Instantiate(damageDropObj, transform).GetComponent<DamageDrop>();
    }

    public void Enqueue(DamageDrop damageDrop)
    {
        damageDropsQueue.Enqueue(damageDrop);
    }

}
