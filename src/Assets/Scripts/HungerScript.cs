/*
 * Runs a dragon's hunger cycle on two timers, both advanced in Update, so disabling the component
 * pauses both. When the hunger timer fires, a food bubble appears, Hunger is raised and the death
 * timer starts. If that timer runs out, DeathFromHungerMessage is sent. Feed cancels the death
 * timer, schedules the next hunger from the food's nutritiousness and raises Fed once the eat
 * animation has had time to play.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(DragonAnimator))]
public class HungerScript : MonoBehaviour 
{
    public delegate void HungerHandler(HungerScript hunger);
    public event HungerHandler Hunger;
    public event HungerHandler FeedInitiated;
    public event HungerHandler Fed;

    private GameObject foodIcon;

    /// <summary>
    /// Random.Range with integers excludes the maximum, so the defaults give 10 to 19 seconds
    /// between meals.
    /// </summary>
    public int minHungerTime = 10;
    public int maxHungerTime = 20;
    public int timeBeforeDeathFromHunger = 20;

    private DragonAnimator animator;
    private Timer timerForDeath;
    private Timer timerForHunger;
    private bool isHungry;
    public bool IsHungry
    {
        get { return isHungry; }
    }

    public AudioClip clipFeed;
    public AudioClip clipFeed2;

    /// <summary>
    /// The timers are created in Start, so StartHunger, StopHunger and Feed rely on Start having
    /// run.
    /// </summary>
    void Start()
    {
        animator = gameObject.GetComponent<DragonAnimator>();
        timerForDeath = new Timer();
        timerForDeath.Time = timeBeforeDeathFromHunger;
        timerForDeath.AutoOff = true;
        timerForDeath.Active = false;
        timerForDeath.TimeIsUpEvent += new Timer.TimeDelegate(KillMe);

        timerForHunger = new Timer();
        timerForHunger.Time = Random.Range(minHungerTime, maxHungerTime);
        timerForHunger.AutoOff = true;
        timerForHunger.Active = true;
        timerForHunger.TimeIsUpEvent += new Timer.TimeDelegate(TriggerHunger);
    }

    void Update()
    {
        timerForDeath.Update(Time.deltaTime);
        timerForHunger.Update(Time.deltaTime);
    }

    /// <summary>
    /// The bubble is attached under the BubblePoint child. Listeners get Hunger before the death
    /// countdown restarts.
    /// </summary>
    private void TriggerHunger()
    {
        isHungry = true;
        foodIcon = (GameObject)Instantiate(Managers.Prefabs.foodIconPrefab);
        foodIcon.transform.parent = transform.FindChild("BubblePoint");
        foodIcon.transform.localPosition = Vector3.zero;
        if (Hunger != null)
        {
            Hunger(this);
        }
        timerForDeath.ResetTime();
        timerForDeath.Active = true;
    }

    private void KillMe()
    {
        SendMessage("DeathFromHungerMessage");
    }

    private IEnumerator FeedCoroutine(GameObject food)
    {
        animator.AnimEat();
        timerForDeath.Active = false;
        // Integer arguments pick the integer overload, whose result is then converted to float.
        float rTime = Random.Range(minHungerTime, maxHungerTime);
        // If the food has a FoodScript, the interval is scaled by its nutritiousness. For example,
        // 15 × 2 gives 30 seconds. Otherwise the previous interval is reused.
        if(food != null && food.GetComponent<FoodScript>())
        {
            timerForHunger.Time = rTime * food.GetComponent<FoodScript>().nutritiousness;
        }
        timerForHunger.Active = true;
        Destroy(foodIcon);
        if (food != null)
        {
            Managers.Food.DestroyFood(food, 1f, true);
        }

        audio.clip = (Random.value > 0.5) ? clipFeed : clipFeed2;
        audio.Play();
        // The next hunger timer is already running while the eat animation plays. Fed is raised
        // only after the animation's length has passed.
        yield return new WaitForSeconds(animator.GetLenghtOfEatAnim());

        if (Fed != null)
        {
            Fed(this);
        }
    }

    public void Feed(GameObject food)
    {
        // Cleared at once, so clicks during the meal are ignored by DragonCoordinator.OnMouseDown.
        isHungry = false;
        if (FeedInitiated != null)
        {
            FeedInitiated(this);
        }

        StartCoroutine(FeedCoroutine(food));
    }

    public void WokenUp()
    {
        enabled = true;
        StartHunger();
    }

    public void RemoveHungerBubble()
    {
        if(foodIcon != null)
        {
            Destroy(foodIcon);
        }
    }

    /// <summary>
    /// Cancels the death countdown and picks a new random interval, but leaves any bubble in place.
    /// StopHunger also removes the bubble.
    /// </summary>
    public void StartHunger()
    {
        isHungry = false;
        timerForDeath.Active = false;
        timerForHunger.Time = Random.Range(minHungerTime, maxHungerTime);
        timerForHunger.Active = true;
    }

    public void StopHunger()
    {
        RemoveHungerBubble();
        StartHunger();
    }

    /// <summary>
    /// Pauses the bubble's sprite animation so it matches the frozen dragon.
    /// </summary>
    public void FreezeHungerBubble()
    {
        if(foodIcon != null)
        {
            foodIcon.GetComponent<PackedSprite>().PauseAnim();
        }
    }

    public void UnfreezeHungerBubble()
    {
        if (foodIcon != null)
        {
            foodIcon.GetComponent<PackedSprite>().UnpauseAnim();
        }
    }
}
