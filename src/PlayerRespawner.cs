using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class PlayerRespawner : MonoBehaviour
{
    [Header("RespawnSettings")]
    public float respawnWaitTime;
    public float transitionSpeed;
    public MinMaxSlider transitionTimeRange;
    public AnimationCurve transitionCurve;

    [Space(15), Header("RespawnParticle")]
    public Transform respawnParticleSpawnTransform;
    public ParticleSystem deathParticleSystem;

    [Space(15), Header("RespawnParticle")]
    public UnityEvent onRespawn;

    public void Respawn() {
    }

    private void Die() {
    }

    private void PlayDeathParticle() {
    }

    private void ResetHealth() {
    }

    private IEnumerator RespawnRoutine() {
        return null;
    }
}
