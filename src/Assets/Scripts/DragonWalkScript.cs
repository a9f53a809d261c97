/*
 * Moves a dragon with iTween inside a walking area, alternating idle pauses of random length with
 * linear walks to random points. Commands can redirect it to run to food or super-run to its nest.
 * iTween completion callbacks, invoked by method name, chain the steps together. The idle flag and
 * a wait counter let a newer command cancel a pending switch from idle to walking. Arrival at food
 * or at the nest is reported to sibling components through SendMessage.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(DoubleModelController))]
[RequireComponent(typeof(DragonAnimator))]
public class DragonWalkScript : MonoBehaviour 
{
    private Area walkingArea;

    /**********/
    /* SPEED  */
    /**********/
    public float walkSpeed = 1f;
    public float runSpeed = 2f;
    public float superRunSpeed = 4f;

    public float idleWaitTimeMin = 0.5f;
    public float idleWaitTimeMax = 2f;

    private DoubleModelController modelController;
    private DragonAnimator animator;
    private bool idle = true;
    /// <summary>
    /// Counts idle waits started; each wait keeps its own number so only the most recent one may
    /// start a walk.
    /// </summary>
    private int idleWaits;

    void Start()
    {
        walkingArea = Managers.Objects.WalkingArea.GetComponent<Area>();
        modelController = gameObject.GetComponent<DoubleModelController>();
        modelController.FaceToLeft();
        animator = gameObject.GetComponent<DragonAnimator>();

        // Deferred one frame through the coroutine so that a command arriving meanwhile, which
        // clears idle, suppresses this initial idle wait.
        StartCoroutine(IdleWaitAndGoYielded(Random.Range(idleWaitTimeMin, idleWaitTimeMax)));
    }

    /***********************/
    /*** RANDOM WALKING  ***/
    /***********************/
    
    public void WalkToRandomWalkingPosition()
    {
        idle = false;

        Vector3 targetPosition = walkingArea.GetRandomPositionFromArea();
        float travelTime = GetTimeToTravel(targetPosition, walkSpeed);

        modelController.FaceTo(targetPosition);
        animator.AnimWalk();

        // Only x and z are tweened, so height is left as is; on completion iTween calls
        // IdleWaitAndGo by name, looping back into another idle pause.
        iTween.MoveTo(gameObject, iTween.Hash("x", targetPosition.x, "z", targetPosition.z,
                                                "time", travelTime,
                                                "easetype", iTween.EaseType.linear,
                                                "oncomplete", "IdleWaitAndGo")); 
    }

    /// <summary>
    /// Parameterless public overload so iTween's name-based oncomplete can reach it; it picks a
    /// fresh random wait in the min–max range.
    /// </summary>
    public void IdleWaitAndGo()
    {
        float waitTime = Random.Range(idleWaitTimeMin, idleWaitTimeMax);
        IdleWaitAndGo(waitTime);
    }

    //dirty trick because message may arrive before whole script started (and therefore no corutine will be started)
    private IEnumerator IdleWaitAndGoYielded(float waitTime)
    {
        yield return 0;
        if (idle)
        {
            IdleWaitAndGo(waitTime);
        }
    }

    private void IdleWaitAndGo(float waitTime)
    {
        StartCoroutine(IdleWaitCoroutine(waitTime));
    }

    private IEnumerator IdleWaitCoroutine(float time)
    {
        idle = true;
        // Example: if IdleWaitAndGo runs twice before the first wait ends, waits 1 and 2 are
        // started, and when wait 1 wakes idleWaits is 2, so only wait 2 starts a walk.
        int idleWait = ++idleWaits;
        animator.AnimIdle(time);
        yield return new WaitForSeconds(time);
        // Both checks are needed: idle is cleared by any walk or Stop, and the counter rejects
        // waits superseded by a later one.
        if (idle && idleWait == idleWaits)
        {
            WalkToRandomWalkingPosition();
        }
    }

    /***********************/
    /*** WALK TO FOOD    ***/
    /***********************/

    public void WalkToFood(GameObject food)
    {
        idle = false;
        Vector3 targetPosition = food.transform.position;

        float travelTime = GetTimeToTravel(targetPosition, runSpeed);

        modelController.FaceTo(targetPosition);
        animator.AnimRun();
        // Runs at runSpeed; the food object rides along as oncompleteparams so the callback can
        // forward it as FoodPositionReached.
        iTween.MoveTo(gameObject, iTween.Hash("x", targetPosition.x, "z", targetPosition.z,
                                                "time", travelTime,
                                                "easetype", iTween.EaseType.linear,
                                                "oncomplete", "TriggerFoodPositionReached",
                                                "oncompleteparams", food));
    }

    private void TriggerFoodPositionReached(GameObject food)
    {
        SendMessage("FoodPositionReached", food);
    }


    public void WalkToNest()
    {
        idle = false;
        Vector3 targetPosition = gameObject.GetComponent<SleepScript>().Nest.GetComponent<NestScript>().NestPoint.position;
        // The target is the nest point reached through SleepScript and NestScript, moved to at
        // superRunSpeed.
        float travelTime = GetTimeToTravel(targetPosition, superRunSpeed);
        modelController.FaceTo(targetPosition);
        animator.AnimSuperRun();
        iTween.MoveTo(gameObject, iTween.Hash("x", targetPosition.x, "z", targetPosition.z,
                                                "time", travelTime,
                                                "easetype", iTween.EaseType.linear,
                                                "oncomplete", "TriggerNestPositionReached"));

    }

    private void TriggerNestPositionReached()
    {
        StartCoroutine(TriggerNestPositionReachedCoroutine());
    }

    private IEnumerator TriggerNestPositionReachedCoroutine()
    {
        yield return 0;
        // Snaps the full position, including the y coordinate the tween left untouched, exactly
        // onto the nest point before announcing arrival.
        transform.position = gameObject.GetComponent<SleepScript>().Nest.GetComponent<NestScript>().NestPoint.position;
        SendMessage("NestPositionReached", SendMessageOptions.DontRequireReceiver);
    }

    private float GetTimeToTravel(Vector3 target, float speed)
    {
        return GetTimeToTravel(transform.position, target, speed);
    }

    private float GetTimeToTravel(Vector3 start, Vector3 target, float speed)
    {
        float distance = Vector3.Distance(start, target);
        // Example: 6 units at runSpeed 2 gives a 3-second tween, keeping speed constant whatever
        // the distance; a speed of zero gives no finite time.
        return distance / speed;
    }

    public void Stop()
    {
        idle = false;
        // Clearing idle makes any pending idle wait skip its walk, and stopping the tween keeps
        // the current move from reaching its oncomplete callback.
        iTween.Stop(gameObject);
    }
}
