/*
 * Tracks hit points and mirrors them on a HealthBar as a 0–1 fraction. OnGetDamage lowers health,
 * restarts the regen delay and raises onDie on reaching zero. Update counts that delay down and
 * then regenerates at restoreHPSpeed per second until full, unless dead. ResetHealth sets a new
 * maximum and revives.
 */
using UnityEngine;
using UnityEngine.Events;

public class Health : MonoBehaviour
{
    [Space(15), Header("HealthBar")]
    public HealthBar healthBar;

    [Space(15), Header("HealthData")]
    public float totalHealth;
    public float currHealth;

    [Space(15), Header("RestoreHealth")]
    public float restoreHPDelay;
    public float restoreHPSpeed;

    [Space(15), Header("OnDeathEvent")]
    public UnityEvent onDie;

    [Space(15), Header("Debug")]
    public bool isFullHP;
    public bool isDead;
    public float restoreHPTimer;

    private void Update()
    {
        UpdateRestoreHPTimer();

        if (!isDead && !isFullHP) UpdateRestoreHP();
    }

    private void UpdateRestoreHPTimer()
    {
        if (restoreHPTimer > 0)
            restoreHPTimer -= Time.deltaTime;
    }

    private void UpdateRestoreHP()
    {
        if (restoreHPTimer <= 0)
        {
            float restoredHPAmount = restoreHPSpeed * Time.deltaTime;
            currHealth += restoredHPAmount;

            // Clamp so regeneration never overshoots; e.g. 99.5 plus a 1-point step with total 100
            // becomes 100.
            if (currHealth > totalHealth)
                currHealth = totalHealth;

            healthBar.SetNewHealth(currHealth / totalHealth);
            isFullHP = currHealth >= totalHealth;
        }
    }

    public void ResetHealth(int healthAmount)
    {
        totalHealth = healthAmount;
        currHealth = healthAmount;

        healthBar.SetNewHealth(1);

        restoreHPTimer = 0;

        isFullHP = true;
        isDead = false;
    }

    public void OnGetDamage(int damage)
    {
        // Hits after death are ignored, so onDie fires once per life until ResetHealth clears
        // isDead.
        if (isDead) return;

        currHealth -= damage;

        // The bar gets the unclamped fraction, which can be negative on the killing hit.
        healthBar.SetNewHealth(currHealth / totalHealth);

        restoreHPTimer = restoreHPDelay;
        isFullHP = false;

        if (currHealth <= 0)
        {
            currHealth = 0;

            onDie?.Invoke();

            isDead = true;
        }
    }
}
