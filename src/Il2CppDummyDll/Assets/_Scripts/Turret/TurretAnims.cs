using UnityEngine;

public class TurretAnims : MonoBehaviour
{
    private Animator anims;
    private Turret turret;

    private void Start()
    {
        
    }
    public void OnBeginAtack()
    {

    }
    public void CrossFadeAnimation(string name, float transitionDuration, int layer, float timeOffset)
    {

    }
}
