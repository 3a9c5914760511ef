/*
 * While the turret is raged, turns rotateTransform toward the player at up to rotSpeed degrees per
 * second. Zeroing the height difference keeps the turn horizontal, so it never tilts up or down.
 */
using UnityEngine;

public class TurretRotator : MonoBehaviour
{
    public float rotSpeed;
    [Space(15)]
    public Transform rotateTransform;
    private Turret turret;

    private void Start()
    {
        turret = GetComponent<Turret>();
    }
    private void Update()
    {
        if (turret.rageState == Turret.RageState.Raged) UpdateRotationToPlayer();
    }
    private void UpdateRotationToPlayer()
    {
        Vector3 toPlayer = PlayerHealth.instance.transform.position - rotateTransform.position;
        toPlayer.y = 0f;
        Quaternion target = Quaternion.LookRotation(toPlayer);
        rotateTransform.rotation = Quaternion.RotateTowards(rotateTransform.rotation, target, rotSpeed * Time.deltaTime);
    }
}
