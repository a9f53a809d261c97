/*
 * Drives a knight through its mission: walk into the area, pick a random dragon, home in on it,
 * step to a fighting spot beside it and attack, then flee once killed. The walking script reports
 * each arrival back by SendMessage (AreaReachedMessage, DragonReachedMessage,
 * AlignmentPositionReachedMessage, RunAwayReached), and each handler issues the next move. The
 * handlers share targetDragon and its DragonDiedEvent subscription. onRun keeps a dying dragon
 * from sending a fleeing knight back to wander.
 */
using UnityEngine;

[RequireComponent(typeof(KnightFightScript))]
[RequireComponent(typeof(KnightAnimator))]
[RequireComponent(typeof(HeroKillingScript2))]
[RequireComponent(typeof(KnightWalkingScript))]
[RequireComponent(typeof(DoubleModelController))]
public class KnightCoordinator:AbstractHeroCoordinator {
	private KnightAnimator anim;
	private KnightWalkingScript walk;
	private KnightFightScript fight;
	private DoubleModelController modelController;
	
	private GameObject targetDragon;
	private bool onRun;

	
	void Start () {
		anim = GetComponent<KnightAnimator>();
		walk = GetComponent<KnightWalkingScript>();
		fight = GetComponent<KnightFightScript>();
		
		modelController = GetComponent<DoubleModelController>();
	}
	
	
	public override void GoOnMission(WayPoint[] startingWaypoints) {
		walk.WalkToArea(startingWaypoints);
		anim.AnimWalk();
	}
	
	private void AreaReachedMessage() {
		targetDragon = ChooseTargetDragon();
		if (targetDragon == null) {
			walk.WalkToRandomArea();
		} else {
			// Subscribing here lets DragonDied pull the knight off a dragon that dies during the
			// approach or the fight; DragonDied and OnDestroy remove the handler again.
			targetDragon.GetComponent<DragonCoordinator>().DragonDiedEvent += DragonDied;
			walk.WalkToDragon(targetDragon); 
		}
	}
	
	private void DragonDied (GameObject dragon) {
		targetDragon.GetComponent<DragonCoordinator>().DragonDiedEvent -= DragonDied;
		targetDragon = null;
		// While fleeing, the subscription is still dropped, but the retreat must not be replaced
		// by a random walk.
		if (onRun) return;
		fight.StopFight();
		anim.StopAttack();
		anim.AnimWalk();
		walk.WalkToRandomArea();
	}
	
	private void DragonReachedMessage() {
		
		if (targetDragon == null) {
			walk.WalkToRandomArea();
			return;
		}
		// The knight walks to its fighting spot while the dragon is told it is being fought; the
		// attack itself starts only when AlignmentPositionReachedMessage arrives.
		walk.AlignToDragon(targetDragon);
		targetDragon.GetComponent<DragonCoordinator>().Fight(this);
	}
	
	private void AlignmentPositionReachedMessage() {
		if (targetDragon == null) {
			walk.WalkToRandomArea();
			return;
		}
		modelController.FaceTo(targetDragon.transform.position);
		anim.AnimAttack();
		fight.Fight(targetDragon.GetComponent<DragonCoordinator>());
	}
	
	private GameObject ChooseTargetDragon() {
		if (Managers.Objects.DragonManager.GetAllDragons() == null || 
			Managers.Objects.DragonManager.GetAllDragons().Count == 0) {
			return null;
		}
		
		// Random.Range with ints excludes the upper bound, so any index from 0 to Count-1 can be
		// picked.
		int chIndex = Random.Range(0, Managers.Objects.DragonManager.GetAllDragons().Count);
		return Managers.Objects.DragonManager.GetAllDragons()[chIndex];
	}
	
	
	private void RunAwayReached() {
		TriggerHeroLeft();
		// OnDestroy runs when this delayed destroy fires and drops any dragon subscription still
		// held.
		Destroy(gameObject, 0.5f);
	}
	
	private void HeroKilled() {
		fight.StopFight();
		anim.StopAttack();
		
		RunAway();
		
		CreateHeroEssence();
	}
	
	
	private void HeroHitMessage() {
		
		anim.AnimHit();
		walk.Pause();
	}
	
	public override void RunAway() {
		onRun = true;
		
		MakeKnightNonClickable();
		
		anim.AnimRun();
		walk.RunAway();
		
		TriggerHeroOnRun();
	}
	
	void OnDestroy() {
		if (targetDragon != null) {
			targetDragon.GetComponent<DragonCoordinator>().DragonDiedEvent -= DragonDied;
		}
	}
	
	private void MakeKnightNonClickable() {
		// Shrinks the first BoxCollider on the knight or its children to a 0.01 cube, leaving
		// almost nothing for clicks to land on while it flees.
		GetComponentInChildren<BoxCollider>().size = new Vector3(0.01f, 0.01f, 0.01f);
	}
}
