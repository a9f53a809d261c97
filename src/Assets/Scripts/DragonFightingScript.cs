/*
 * Holds a dragon's combat health, which is set by level through SetActualLevel. GotHit subtracts
 * damage, shows the health bar and sends DiedFromKillMessage at zero. A recovery timer, armed by
 * StopFight and disarmed by Fight, calls Recover to refill health once a fight has ended. The
 * timer is advanced by this component's Update.
 */
using UnityEngine;

public class DragonFightingScript : MonoBehaviour
{
    public float healthLvl1 = 10f;
    public float healthLvl2 = 15f;
    public float healthLvl3 = 20f;
    public float AttackSpeed = 1.0f;
    public float X;

    /// <summary>
    /// health is the maximum for the current level, and actualHealth is the current value. Both
    /// stay 0 until SetActualLevel runs.
    /// </summary>
    private float health;
    private float actualHealth;
    private KnightCoordinator knight;

    public GameObject healthBarPrefab;
    private GameObject healthBar;
    public Vector3 healthBarOffset = Vector3.zero;

    public float recoveryTime = 3f;
    private Timer recoveryTimer;

    private void Awake()
    {
        recoveryTimer = new Timer();
        recoveryTimer.Time = recoveryTime;
        recoveryTimer.AutoOff = true;
        recoveryTimer.TimeIsUpEvent += new Timer.TimeDelegate(Recover);
        recoveryTimer.Active = false;
    }

    private void Update()
    {
        recoveryTimer.Update(Time.deltaTime);
    }

    /// <summary>
    /// Each level change also refills health completely.
    /// </summary>
    public void SetActualLevel(DragonLevelScript.DRAGON_LEVEL level)
    {
        if (level == DragonLevelScript.DRAGON_LEVEL.LEVEL_1)
        {
            health = healthLvl1;
        }
        if (level == DragonLevelScript.DRAGON_LEVEL.LEVEL_2)
        {
            health = healthLvl2;
        }
        if (level == DragonLevelScript.DRAGON_LEVEL.LEVEL_3)
        {
            health = healthLvl3;
        }

        Recover();
    }

    /// <summary>
    /// Sends to every component on the GameObject, which DragonCoordinator handles by dying. For
    /// example, with health 10 and hits of 4, actualHealth goes 6, 2, -2, the bar shows 0.6, 0.2,
    /// 0, and death comes on the third hit.
    /// </summary>
    public void GotHit(float damage)
    {
        actualHealth -= damage;
        ShowHealth();

        if(actualHealth <= 0)
        {
            SendMessage("DiedFromKillMessage");
        }
    }

    /// <summary>
    /// Disabling the timer stops health from refilling in the middle of a fight.
    /// </summary>
    public void Fight(KnightCoordinator knight)
    {
        this.knight = knight;
        recoveryTimer.Active = false;
    }

    private void DealDamage()
    {
        if (knight != null)
        {
            knight.GetComponent<HeroKillingScript2>().HeroHit();
        }
    }
    
    /// <summary>
    /// Resets and starts the recovery timer, so Recover runs when it fires.
    /// </summary>
    public void StopFight()
    {
        knight = null;
        recoveryTimer.ResetTime();
        recoveryTimer.Active = true;
    }
    
    private void Recover()
    {
        actualHealth = health;
    }
    

    private void ShowHealth()
    {
        if(healthBar == null)
        {
            CreateHealthBar();
        }
        // The bar is created on the first hit, and its fraction is clamped to 0–1.
        healthBar.GetComponent<DragonHealthBarScript>().Show(Mathf.Clamp01(actualHealth/health));
    }

    private void CreateHealthBar()
    {
        healthBar = (GameObject)Instantiate(healthBarPrefab);
        healthBar.transform.parent = transform;
        healthBar.transform.localPosition = healthBarOffset;
    }
}
