/*
 * At most once per rageUpdateDelay seconds, checks whether an unblocked ray reaches the player
 * within the turret's rage radius. It reports only changes to the Turret, so the rage state flips
 * once per change and not every check.
 */
using UnityEngine;

public class TurretRaging : MonoBehaviour
{
    [Header("Settings")]
    public LayerMask rayLayer;
    public LayerMask playerLayer;
    public float rageUpdateDelay;
    [Header("Debug")]
    [Space(15)]
    public bool isRaged;
    public float rageUpdateTimer;
    private Turret turret;

    private void Start()
    {
        turret = GetComponent<Turret>();
    }
    private void Update()
    {
        UpdateIsRaged();
    }
    private void UpdateIsRaged()
    {
        rageUpdateTimer += Time.deltaTime;
        if (rageUpdateTimer < rageUpdateDelay) return;
        rageUpdateTimer = 0f;

        Vector3 toPlayer = PlayerHealth.instance.transform.position - transform.position;
        // The ray stops at the first rayLayer hit, which counts only if its layer bit is set in
        // playerLayer; for example, a hit on layer 8 tests mask bit 256.
        bool seesPlayer = Physics.Raycast(transform.position, toPlayer, out RaycastHit hit, turret.turretSettings.rageRadius, rayLayer)
            && (playerLayer.value & (1 << hit.collider.gameObject.layer)) != 0;

        if (seesPlayer && !isRaged)
        {
            BecomeRaged();
        }
        else if (!seesPlayer && isRaged)
        {
            isRaged = false;
            turret.OnStopRaged();
        }
    }
    private void BecomeRaged()
    {
        isRaged = true;
        turret.OnBecomeRaged();
    }
}
