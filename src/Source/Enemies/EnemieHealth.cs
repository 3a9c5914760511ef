using System;
using UnityEngine;

public class EnemieHealth : MonoBehaviour
{
    public int currHealth;

    public event Action onDie;

    public void GetDamage(int damage)
    {
        if (currHealth <= 0) return;

        currHealth -= damage;
        if (currHealth <= 0) onDie?.Invoke();
    }
}
