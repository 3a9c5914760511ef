using UnityEngine;

public class Damagable : MonoBehaviour
{
    public void GetDamage(int value)
    {

    }
}
