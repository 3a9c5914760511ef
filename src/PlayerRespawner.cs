/*
 * Respawn plays a death particle and waits, then slides the player to the closest respawn point
 * over a clamped time. It then revives health and fires onRespawn.
 */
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
        StartCoroutine(RespawnRoutine());
    }

    private void Die() {
        PlayDeathParticle();
    }

    private void PlayDeathParticle() {
        deathParticleSystem.transform.position = respawnParticleSpawnTransform.position;
        deathParticleSystem.Play();
    }

    private void ResetHealth() {
        PlayerHealth.instance.Resque();
    }

    private IEnumerator RespawnRoutine() {
        Die();
        yield return new WaitForSeconds(respawnWaitTime);

        Transform player = PlayerManager.instance.transform;
        Vector3 startPosition = player.position;
        Vector3 targetPosition = RespawnPointsController.instance.GetClosestRespawnPoint();
        // Travel time is distance divided by speed, clamped to the range; for example, 30 units at
        // speed 10 gives 3 seconds if 3 lies within Min..Max.
        float transitionTime = Mathf.Clamp(Vector3.Distance(startPosition, targetPosition) / transitionSpeed, transitionTimeRange.Min, transitionTimeRange.Max);
        for (float timer = 0; timer < transitionTime; timer += Time.deltaTime) {
            // The curve maps normalized time to the lerp fraction, which shapes the easing.
            player.position = Vector3.Lerp(startPosition, targetPosition, transitionCurve.Evaluate(timer / transitionTime));
            yield return null;
        }
        // The loop can end before the fraction reaches 1, so the exact target is set here.
        player.position = targetPosition;

        // Health is restored only after arrival.
        ResetHealth();
        onRespawn.Invoke();
    }
}
