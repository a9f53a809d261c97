/*
 * Coordinates a dragon's sibling components into one behaviour. It listens to hunger and gem
 * events and receives Unity messages such as DeathFromHungerMessage, DiedFromKillMessage and
 * LevelSet, then tells walking, hunting, sleeping, gem making, fighting and animation what to do.
 * Four flags form the shared state: sleepCall, dead, Fighting and Frozen. Most handlers return
 * early when one of them is set, so a late hunger or gem event cannot restart walking while the
 * dragon sleeps, is frozen, fights or is dying. Entering a state switches components off, and
 * leaving one switches them back on only if no other blocking state remains. Clickability is done
 * by resizing the BoxCollider, so only a hungry dragon can be clicked to throw it food.
 */
using UnityEngine;

[RequireComponent(typeof(DragonWalkScript))]
[RequireComponent(typeof(HungerScript))]
[RequireComponent(typeof(MakeGemScript))]
[RequireComponent(typeof(SleepScript))]
[RequireComponent(typeof(FoodHunter))]
[RequireComponent(typeof(DragonLevelScript))]
[RequireComponent(typeof(DragonFightingScript))]
[RequireComponent(typeof(DoubleModelController))]
public class DragonCoordinator : MonoBehaviour
{
    /// <summary>
    /// Die raises DragonDiedEvent after it unregisters the dragon from DragonManager and before it
    /// schedules the object's destruction.
    /// </summary>
    public delegate void DragonDiedHandler(GameObject dragon);
    public event DragonDiedHandler DragonDiedEvent;

    /***********/
    /* GENERAL */
    /***********/
    private DoubleModelController modelController;
    /// <summary>
    /// DragonAnimator is not in this class's RequireComponent list, but HungerScript requires it,
    /// so the attribute chain makes sure it is present.
    /// </summary>
    private DragonAnimator animator;
    private DragonWalkScript walk;
    private SleepScript sleep;
    private HungerScript hunger;
    private MakeGemScript gem;
    private FoodHunter hunter;
    private DragonLevelScript level;
    private DragonFightingScript fight;

    /// <summary>
    /// Set by Sleep and cleared by WakeUp. While it is set, the hunger, gem, food, fight and freeze
    /// handlers ignore their events.
    /// </summary>
    private bool sleepCall;
    /// <summary>
    /// Set by Die and never cleared, because the object is destroyed a few seconds later.
    /// </summary>
    private bool dead;

    public bool Sleeping
    {
        get { return sleep.Sleeping; }
    }
    
    private void Awake()
    {

        walk = GetComponent<DragonWalkScript>();
        sleep = GetComponent<SleepScript>();
        hunger = GetComponent<HungerScript>();
        gem = GetComponent<MakeGemScript>();
        hunter = GetComponent<FoodHunter>();
        level = GetComponent<DragonLevelScript>();
        fight = GetComponent<DragonFightingScript>();
        animator = gameObject.GetComponent<DragonAnimator>();
        modelController = gameObject.GetComponent<DoubleModelController>();

        // These subscriptions are never removed. They live exactly as long as this GameObject and
        // its sibling components.
        hunger.Hunger += new HungerScript.HungerHandler(Hunger);
        hunger.Fed += new HungerScript.HungerHandler(Fed);
        gem.GemBeingMade += new MakeGemScript.GemBeingMadeHandler(GemBeingMade);
        gem.GemMade += new MakeGemScript.GemMadeHandler(GemMade);
    }

    /// <summary>
    /// Needs sleep.Nest to be set and to carry a NestScript. The dragon becomes a child of the nest
    /// and snaps to its NestPoint.
    /// </summary>
    public void ParentUnderNest()
    {
        transform.parent = sleep.Nest.transform;
        transform.position = sleep.Nest.GetComponent<NestScript>().NestPoint.transform.position;
    }

    public void ParentBesideNest()
    {
        // Moves the dragon up to the nest's own parent, as a sibling of the nest, while keeping it
        // on the NestPoint position.
        transform.parent = sleep.Nest.transform.parent;
        transform.position = sleep.Nest.GetComponent<NestScript>().NestPoint.transform.position;
    }

    /// <summary>
    /// Clears sleepCall first, so that events raised by sleep.WakeUp are no longer ignored. Hunger
    /// and gem making restart in WokenUp, not here.
    /// </summary>
    public void WakeUp()
    {
        sleepCall = false;
        sleep.WakeUp();
        walk.Stop();
    }

    /// <summary>
    /// sleepCall is set before anything else so that every event raised during this call is
    /// ignored. Unfreeze and StopFight re-enable walking, hunger and gems. The lines after them run
    /// later on purpose, so they override that with the walk to the nest. Disabling hunger halts
    /// its Update, so its timers stop ticking even though StopHunger sets a new hunger interval.
    /// </summary>
    public void Sleep()
    {
        sleepCall = true;

        if(Frozen)
        {
            // Unity destroys objects at the end of the frame, so IceCube is still non-null inside
            // Unfreeze. This lets Unfreeze unsubscribe from CubeCracked.
            Destroy(IceCube);
            Unfreeze();
        }

        if (Fighting)
        {
            StopFight();
        }

        walk.WalkToNest();
        hunger.enabled = false;
        hunger.StopHunger();
        gem.Sleep();
        hunter.ReleaseTargetFood();
        MakeNonClickable();
    }

    /// <summary>
    /// Restarts hunger with a fresh random interval, resumes gem making and sends the dragon
    /// wandering again.
    /// </summary>
    private void WokenUp()
    {
        hunger.WokenUp();
        gem.WokenUp();
        walk.IdleWaitAndGo();
    }

    /// <summary>
    /// While a gem is being made, the dragon stands still and its hunger timers pause because the
    /// component is disabled.
    /// </summary>
    private void GemBeingMade()
    {
        if (sleepCall || Frozen || dead || Fighting)
        {
            return;
        }

        walk.Stop();
        hunger.enabled = false;
    }

    /// <summary>
    /// The parameter hides the gem field inside this method. Wandering resumes only if the hunter
    /// has no food target, so an ongoing walk to food is not overridden.
    /// </summary>
    private void GemMade(GameObject gem)
    {
        if (sleepCall || Frozen || dead || Fighting)
        {
            return;
        }

        if (!hunter.HasTargetFood())
        {
            walk.WalkToRandomWalkingPosition();
        }
        hunger.enabled = true;
    }

    private void DeathFromHungerMessage()
    {
        Die();
    }

    /// <summary>
    /// dead is set first so that every later guarded handler ignores its events. Unfreeze and
    /// StopFight may re-enable walking, hunger and gems, so the lines after them switch those off
    /// again. The 4 second delay keeps the body in the scene after AnimDead starts.
    /// </summary>
    private void Die()
    {
        dead = true;

        if (Frozen)
        {
            Destroy(IceCube);
            Unfreeze();
        }

        if (Fighting)
        {
            StopFight();
        }
        
        Managers.Objects.DragonManager.UnregisterDragon(gameObject);
        animator.AnimDead();
        walk.Stop();
        hunger.enabled = false;
        hunger.StopHunger();
        gem.Interrupted = true;
        gem.enabled = false;

        if(DragonDiedEvent != null)
        {
            DragonDiedEvent(gameObject);
        }
        
        Destroy(gameObject, 4);
        Managers.Objects.Achievements.NoDragonDeathInDays = -1;
    }

    /*********/
    /* FOOD  */
    /*********/
    private void Hunger(HungerScript hunger)
    {
        // Hunger that starts while a blocking state is active is skipped here. Unfreeze has its
        // own path that makes a frozen dragon clickable when it is hungry.
        if (sleepCall || Frozen || dead || Fighting)
        {
            return;
        }
        hunter.LookForFood();
        gem.enabled = false;
        MakeClickable();
        // Allows exactly one food throw per hunger episode through OnMouseDown.
        foodSent = false;
    }
    private void Fed(HungerScript hunger)
    {
        // Frozen and Fighting do not stop the meal from counting. They only stop walking and gem
        // making from resuming, which is left to Unfreeze or StopFight.
        if (sleepCall || dead)
        {
            return;
        }

        if(!Frozen && !Fighting)
        {
            walk.IdleWaitAndGo();
            gem.enabled = true;
        }
        hunter.ReleaseTargetFood();
        // Each completed meal counts toward the next level in DragonLevelScript.FoodEaten.
        level.FoodEaten();
    }

    private void FoodFound(GameObject food)
    {
        // Walking toward food is started only when nothing blocks movement.
        if (sleepCall || Frozen || Fighting || dead)
        {
            return;
        }

        walk.WalkToFood(food);
    }

    private void FoodLost()
    {
        if (sleepCall || dead)
        {
            return;
        }

        // Walking restarts only when no freeze or fight holds the dragon. In every case it becomes
        // clickable again and may receive a new throw.
        if(!Frozen && !Fighting)
        {
            walk.Stop();
            walk.IdleWaitAndGo();
        }
        foodSent = false;
        MakeClickable();
    }

    private void FoodPositionReached(GameObject food)
    {
        // A destroyed Unity object compares equal to null, so food that vanished on the way counts
        // as lost.
        if (food == null)
        {
            FoodLost();
            return;
        }
        float dist = Vector3.Distance(transform.position, food.transform.position);
        // If the food is still more than 0.5 units away, for example because it moved, the dragon
        // walks to it again. For example, with the dragon at (0,0,0) and food at (0.3,0,0.4), the
        // distance is exactly 0.5, so the dragon eats.
        if (dist > 0.5f)
        {
            FoodFound(food);
        }
        else
        {
            // The dragon becomes unclickable during the meal. It becomes clickable again only
            // through a later Hunger, FoodLost or Unfreeze.
            MakeNonClickable();
            hunger.Feed(food);
            modelController.FaceToRight();
        }
    }

    private void NestPositionReached()
    {
        sleep.FallAsleep();
    }

    /*********/
    /* LEVEL */
    /*********/
    private void LevelSet(DragonLevelScript.DRAGON_LEVEL level)
    {
        // Received through SendMessage from DragonLevelScript.SetLevel. fight.SetActualLevel also
        // refills health to the new level's maximum.
        if (gem != null)
        {
            gem.SetActualLevel(level);
        }
        fight.SetActualLevel(level);
    }

    /**********/
    /* FIGHT  */
    /**********/

    private bool fighting;
    /// <summary>
    /// Kept so StopFight can unsubscribe from this knight's HeroOnRun event.
    /// </summary>
    private KnightCoordinator knight;

    public bool Fighting
    {
        get { return fighting; }
        set { fighting = value; }
    }

    /// <summary>
    /// A hungry dragon keeps its hunger component enabled, so its death timer keeps running during
    /// the fight. A fed dragon's hunger is paused. Gem making is switched off and marked
    /// interrupted until StopFight.
    /// </summary>
    public void Fight(KnightCoordinator knight)
    {
        if (sleepCall || Fighting || Frozen || dead)
        {
            return;
        }

        Fighting = true;
        modelController.FaceTo(knight.transform.position);
        walk.Stop();
        if(!hunger.IsHungry)
        {
            hunger.enabled = false;
        }
        gem.enabled = false;
        gem.Interrupted = true;
        fight.Fight(knight);
        animator.AnimAttack(fight.AttackSpeed);
        knight.HeroOnRun += new AbstractHeroCoordinator.HeroHandler(KnightRunsAway);
        this.knight = knight;
    }

    /// <summary>
    /// Removing a handler that is no longer attached does nothing in C#, so the second removal
    /// inside StopFight does no harm.
    /// </summary>
    private void KnightRunsAway(AbstractHeroCoordinator knight)
    {
        knight.HeroOnRun -= new AbstractHeroCoordinator.HeroHandler(KnightRunsAway);
        StopFight();
    }

    /// <summary>
    /// Dereferences knight, so it must only run while a fight is active. Sleep and Die check
    /// Fighting before calling it. A frozen dragon stays idle, and Unfreeze later does the
    /// restoring.
    /// </summary>
    public void StopFight()
    {
        Fighting = false;
        knight.HeroOnRun -= new AbstractHeroCoordinator.HeroHandler(KnightRunsAway);
        knight = null;
        animator.StopAttack();
        fight.StopFight();

        if(!Frozen)
        {
            walk.IdleWaitAndGo();
            hunger.enabled = true;
            hunter.FoodCreated();
            gem.enabled = true;
            gem.Interrupted = false;
        }
    }

    /// <summary>
    /// A hit starts a counterattack only if the dragon is not already fighting and not frozen. The
    /// damage is applied in every case except sleep or death.
    /// </summary>
    public void GotHit(KnightCoordinator knight, float damage)
    {
        if(sleepCall || dead)
        {
            return;
        }

        if (!Fighting && !Frozen)
        {
            Fight(knight);
        }
        fight.GotHit(damage);
    }

    /// <summary>
    /// Sent by DragonFightingScript.GotHit once health drops to zero or below.
    /// </summary>
    private void DiedFromKillMessage()
    {
        Die();
    }

    /********/
    /* FOOD */
    /********/
    private void MakeClickable()
    {
        // Expects a BoxCollider on the dragon. A 3-unit box raised by 1.5 units gives a large
        // target for OnMouseDown.
        BoxCollider col = GetComponent<BoxCollider>();
        col.size = new Vector3(3f, 3f, 3f);
        col.center = new Vector3(0.5f, 1.5f, 0f);
    }

    private void MakeNonClickable()
    {
        BoxCollider col = GetComponent<BoxCollider>();
        // Shrinking the box to 0.01 units leaves the collider in place but makes it practically
        // impossible to click.
        col.size = new Vector3(0.01f, 0.01f, 0.01f);
    }

    /// <summary>
    /// Unity calls this when the collider is clicked. If the dragon is hungry and the rack has
    /// food, one throw is made per hunger episode, and repeat clicks do nothing while foodSent is
    /// set. An empty rack shows the noMoreFood text instead.
    /// </summary>
    private void OnMouseDown()
    {
        if(!hunger.IsHungry)
        {
            return;
        }

        if (Managers.Food.HasAnyFood())
        {
            if (!foodSent)
            {
                CreateFood();
                MakeNonClickable();
                GameObject infoText = (GameObject)Instantiate(Managers.Prefabs.infoTextSmall);
                infoText.transform.position = transform.position + new Vector3(0, 1, -1);
                infoText.GetComponentInChildren<SpriteText>().Text = Languages.Instance.GetLocalizedString("-1food");
            }
        }
        else
        {
            GameObject go = (GameObject)Instantiate(Managers.Prefabs.infoTextSmall);
            go.transform.position = transform.position + new Vector3(0, 1, -1);
            go.GetComponentInChildren<SpriteText>().Text = Languages.Instance.GetLocalizedString("noMoreFood");
        }
    }

    public float foodThrowRadius = 2.5f;
    private bool foodSent;
    /// <summary>
    /// Picks a random point within foodThrowRadius on the ground plane and moves it one unit toward
    /// negative z. For example, a unit-circle sample of (0.4,-0.6) times 2.5 gives (1,-1.5), so the
    /// food appears at x+1, y=0, z-2.5 relative to the dragon.
    /// </summary>
    private void CreateFood()
    {
        foodSent = true;
        Vector2 direction = Random.insideUnitCircle;
        direction *= foodThrowRadius;
        Vector3 pos = transform.position + new Vector3(direction.x, 0, direction.y);
        pos.y = 0;
        pos.z = pos.z - 1;
        Managers.Food.CreateFoodFromRack(pos);
    }

    /**************/
    /* FREEZING!  */
    /**************/

    private bool frozen;
    public bool Frozen
    {
        get { return frozen; }
        set { frozen = value; }
    }

    private GameObject iceCube;
    /// <summary>
    /// The assigned object must carry an IceCube component, because the setter subscribes Unfreeze
    /// to its CubeCracked event.
    /// </summary>
    public GameObject IceCube
    {
        get { return iceCube; }
        set { iceCube = value; iceCube.GetComponent<IceCube>().CubeCracked += new IceCube.CudeHandler(Unfreeze); }
    }

    /// <summary>
    /// Returns whether the freeze took effect. A fight in progress is not stopped, so Fighting
    /// stays true and Unfreeze will then leave walking, hunger and gems to StopFight. Disabling
    /// hunger pauses its death timer while the dragon is frozen.
    /// </summary>
    public bool Freeze()
    {
        if(sleepCall || Frozen || dead)
        {
            return false;
        }
        
        Frozen = true;
        walk.Stop();
        gem.Interrupted = true;
        gem.enabled = false;
        hunger.enabled = false;
        hunger.FreezeHungerBubble();
        hunter.ReleaseTargetFood();
        animator.FreezeAnimation();
        
        return true;
    }
    /// <summary>
    /// Runs when the cube cracks, and also from Sleep and Die. Restoring is skipped while fighting.
    /// A dragon that is still hungry becomes clickable again with a fresh throw allowed.
    /// </summary>
    private void Unfreeze()
    {
        if(IceCube != null)
        {
            IceCube.GetComponent<IceCube>().CubeCracked -= new IceCube.CudeHandler(Unfreeze);
        }
        Frozen = false;

        animator.UnfreezeAnimation();
        
        if (!Fighting)
        {
            walk.IdleWaitAndGo();
            gem.Interrupted = false;
            gem.enabled = true;
            hunger.enabled = true;
            hunter.FoodCreated();
        }
        hunger.UnfreezeHungerBubble();
        
        if (hunger.IsHungry)
        {
            foodSent = false;
            MakeClickable();
        }
    }
}
