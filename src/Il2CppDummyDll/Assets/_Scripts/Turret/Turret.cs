/*
 * Holds a turret's saved kill flag and its rage and attack states. The raging component on the
 * same object sets the rage state through OnBecomeRaged and OnStopRaged, and the rotator and
 * shooter read it. On Start the kill flag is loaded under the turret's key. OnKill only saves the
 * flag, so a killed turret is removed on its next load.
 */
using UltEvents;
using UnityEngine;

public class Turret : MonoBehaviour
{
    public string key;
    [Header("Other")]
    [Space(15)]
    public TurretSettings turretSettings;
    public Transform colliderTransform;
    public Transform lootDropTransform;
    public Transform hitTransform;
    [Header("States")]
    [Space(15)]
    public RageState rageState;
    public AttackState attackState;
    [Header("Debug")]
    [Space(15)]
    public bool isKilled;

    private void Start()
    {
        LoadKilled();
    }
    private void LoadKilled()
    {
        isKilled = SaveSystem.LoadBool("turretKilled", key, false);

        SetActiveOnStart();
    }
    private void SetActiveOnStart()
    {
        AttackState attackState = isKilled ? AttackState.Deactive : AttackState.Active;
        this.attackState = attackState;

        // A killed turret disables its whole object, so its raging, rotating and shooting
        // components stop updating as well.
        gameObject.SetActive(!isKilled);
    }
    public void OnBecomeRaged()
    {
        rageState = RageState.Raged;
    }
    public void OnStopRaged()
    {
        rageState = RageState.Normal;
    }
    public void OnKill()
    {
        SaveSystem.SaveBool("turretKilled", true, key);
    }
    private void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(transform.position, turretSettings.rageRadius);
    }

    public enum RageState
    {
        Normal,
        Raged
    }
    public enum AttackState
    {
        Deactive,
        Active
    }
}
