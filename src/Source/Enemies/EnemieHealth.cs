/*
 * Subtracts damage and raises onDie once, when health first reaches zero or below; later hits are
 * ignored.
 */
using System;
using UnityEngine;

public class EnemieHealth : MonoBehaviour
{
    public int currentHealth;

    public event Action onDie;

    public void GetDamage(int damage)
    {
        if (currentHealth <= 0) return;

        currentHealth -= damage;
        if (currentHealth <= 0) onDie?.Invoke();
    }
}
