/*
 * Exposes the turret death particle system through a static instance set in Awake.
 */
using Cinemachine;
using UnityEngine;
public class EnemiesDeathParticles : MonoBehaviour
{
    public static EnemiesDeathParticles instance;

    public ParticleSystem turretDeathParticle;
    void Awake()
    {
        instance = this;
    }
}
