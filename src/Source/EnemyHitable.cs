/*
 * Receives hits for either an enemy or a turret. GetHit raises the int UnityEvent with the damage
 * and then the parameterless event. It plays the hit reaction and impact sound only when an Enemie
 * was set. Start fills hitAnimName and hitTransform from whichever of enemie or turret is
 * assigned, with enemie taking precedence.
 */
using Cinemachine;
using System;
using UnityEngine;
using UnityEngine.Events;
public class EnemyHitable : MonoBehaviour
{
    public float hitTime;
    public float hitTransitionDuration;
    public float hitAnimTimeOffset;
    public string hitAnimName;

    [Space(15)]
    [Header("HitPos")]
    public Transform hitTransform;

    [Space(15)]
    [Header("Sound")]
    public AudioSource impactAudioSource;

    [Space(15)]
    [Header("Events")]
    public UnityEvent<int> onGetHitUnityEvent;
    public event Action onGetHit;

    [Space(15)]
    [Header("Debug")]
    public bool onHit;
    public float hitCD;
    public Enemie enemie;
    public Turret turret;
    EnemieAnims enemieAnims;
    void Start()
    {
        // For a turret, enemieAnims stays unset, so GetHit fires both events but plays no
        // animation or sound.
        if (enemie != null)
        {
            enemieAnims=enemie.enemieAnims;
            hitAnimName = "HitReact";
            hitTransform = enemie.enemieData.hitTransform;
        }
        else if(turret)
        {
            hitAnimName = "HitReact";
            hitTransform = turret.hitTransform;
        }
       
    }
    void Update()
    {

    }

    void UpdateHitCD()
    {
        if (!onHit)
        {
            return;
        }

        hitCD -= Time.fixedDeltaTime;
        if (hitCD <= 0f)
        {
            hitCD = 0f;
            onHit = false;
        }
    }
    Action gn;
    public void GetHit(int damage)
    {
        onGetHitUnityEvent?.Invoke(damage);
        onGetHit?.Invoke();

        if (enemieAnims)
        {
            enemieAnims.PlayAnimOnce(hitAnimName, hitTime, hitTransitionDuration, hitAnimTimeOffset);
            impactAudioSource.Play();
        }
    }
}
