/*
 * Tracks player health as a singleton. Damage lowers it, and a per-frame timer regenerates it once
 * restoreHPDelay has passed since the last hit. Reaching zero triggers death only once: onDie
 * fires, position saving stops if that singleton exists, and the current level's loot is cleared.
 * Resque revives the player and refills health. The health bar receives the current-to-total ratio
 * after each change.
 */
using UnityEngine;
using UnityEngine.Events;

public class PlayerHealth : MonoBehaviour
{
    [Header("HP")]
    public float startHealth;

    [Space(5)]
    public float totalHealth;
    public float currHealth;

    [Space(15), Header("HealthBar")]
    public HealthBar healthBar;

    [Space(15), Header("RestoreHealth")]
    public float restoreHPDelay;
    public float restoreHPSpeed;

    [Space(15), Header("DamageDropSettings")]
    public Transform hitTransform;

    [Space(15), Header("Events")]
    public UnityEvent onDie;

    [Space(15), Header("Debug")]
    public bool isFullHP;
    public bool isDead;
    public float restoreHPTimer;

    private PlayerShooter playerShooter;

    public static PlayerHealth instance;

    private void Awake() {
        instance = this;
    }

    private void Start() {
        this.playerShooter = PlayerShooter.instance.GetComponent<PlayerShooter>();
    }

    private void Update() {
        UpdateRestoreHPTimer();
        UpdateRestoreHP();
    }

    public void SetNewHPBonus(int value) {
        PersistentStats.data.bonusValue = value;
        // totalHealth caps regeneration, while ResetHP reads the stored bonus, so both follow the
        // same startHealth plus bonus sum.
        this.totalHealth = this.startHealth + value;
    }

    private void TestDie() {
        if (Input.GetKeyDown(KeyCode.K)) {
            GetDamage(80f);
        }
    }

    private void UpdateRestoreHPTimer() {
        this.restoreHPTimer += Time.deltaTime;
    }

    private void UpdateRestoreHP() {
        if (!this.isDead && this.restoreHPTimer >= this.restoreHPDelay && this.currHealth < this.totalHealth) {
            // Speed is scaled by 100, so restoreHPSpeed 0.1 with no bonus at deltaTime 0.02 adds
            // 0.1*0.02*100 = 0.2 HP per frame.
            this.currHealth += (this.restoreHPSpeed + PersistentStats.data.restoreHpPercentageBonus) * Time.deltaTime * 100f;
            if (this.currHealth >= this.totalHealth) {
                this.currHealth = this.totalHealth;
            }
            this.healthBar.SetNewHealth(this.currHealth / this.totalHealth);
        }
    }

    public void ResetHP() {
        // This does not refresh the health bar; Resque does that after calling it.
        this.currHealth = this.startHealth + PersistentStats.data.bonusValue;
    }

    public void Resque() {
        this.isDead = false;
        ResetHP();
        this.healthBar.SetNewHealth(this.currHealth / this.totalHealth);
    }

    public void GetDamage(float damage) {
        this.currHealth -= damage;
        // Die runs before the bar update, so a lethal hit is clamped to zero first; zeroing the
        // timer then delays regeneration by restoreHPDelay.
        Die();
        this.healthBar.SetNewHealth(this.currHealth / this.totalHealth);
        this.restoreHPTimer = 0f;
    }

    private void Die() {
        // This guard keeps onDie and the loot clearing from firing again on later hits while dead.
        if (this.isDead) {
            return;
        }
        if (this.currHealth <= 0f) {
            this.currHealth = 0f;
            this.isDead = true;
            this.onDie.Invoke();
            if (PlayerSaveLoadPosition.instance != null) {
                PlayerSaveLoadPosition.instance.StopSave();
            }
            PersistentStats.data.currLevelLoot.Clear();
        }
    }
}
