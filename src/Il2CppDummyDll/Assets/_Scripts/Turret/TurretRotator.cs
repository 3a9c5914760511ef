using UnityEngine;

public class TurretRotator : MonoBehaviour
{
    public float rotSpeed;
    [Space(15)]
    public Transform rotateTransform;
    private Turret turret;

    private void Start()
    {
        
    }
    private void Update()
    {
        
    }
    private void UpdateRotationToPlayer()
    {
        
    }
}
