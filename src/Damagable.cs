/*
 * Turns a damage value into a damage drop at this object's position.
 */
using UnityEngine;

public class Damagable : MonoBehaviour
{
    public void GetDamage(int value)
    {
        DamageDropController.instance.DropNew(transform.position, value, false, false);
    }
}
