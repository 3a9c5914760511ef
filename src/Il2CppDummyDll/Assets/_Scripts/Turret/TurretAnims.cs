/*
 * When OnBeginAtack is called, cross-fades the Animator found in the children into its "Attack"
 * state over 0.1 seconds on layer 0.
 */
using UnityEngine;

public class TurretAnims : MonoBehaviour
{
    private Animator anims;
    private Turret turret;

    private void Start()
    {
        anims = GetComponentInChildren<Animator>();
    }
    public void OnBeginAtack()
    {
        CrossFadeAnimation("Attack", 0.1f, 0, 0f);
    }
    public void CrossFadeAnimation(string name, float transitionDuration, int layer, float timeOffset)
    {
        anims.CrossFade(name, transitionDuration, layer, timeOffset);
    }
}
