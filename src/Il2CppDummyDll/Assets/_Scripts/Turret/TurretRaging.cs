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
        
    }
    private void Update()
    {
        UpdateIsRaged();
    }
    private void UpdateIsRaged()
    {

    }
    private void BecomeRaged()
    {

    }
}
