/*
 * Runs a mage's casting cycle. After GoOnMission sends it walking, each CastPointReached picks a
 * random dragon, casts an ice bolt at it on a timed coroutine and walks on to the next casting
 * point. The bolt is a spawned prefab whose HomingScript carries it to the dragon, and its hit may
 * freeze the dragon and encase it in an ice cube. The handlers share targetDragon, its
 * DragonDiedEvent subscription and the latest iceBolt. onRun stops the coroutine from issuing
 * casts and walks once the mage flees.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(MageAnimator))]
[RequireComponent(typeof(HeroKillingScript2))]
[RequireComponent(typeof(MageWalkingScript))]
[RequireComponent(typeof(DoubleModelController))]
public class MageCoordinator : AbstractHeroCoordinator {
	
	private MageAnimator anim;
	private MageWalkingScript walk;
	
	private DoubleModelController modelController;
	
	private bool onRun;
	
	public GameObject iceBoltHitParticles;
	
	public GameObject iceBoltPrefab;
	/// <summary>
	/// Only the most recent bolt is kept, so DradonDied and IceBoltHit act on that one.
	/// </summary>
	private GameObject iceBolt;
	
	public GameObject iceCubePrefab;
	
	private GameObject targetDragon;
	
	private bool iceBoltHitTarget;
	
	public float castIceBoltDelay = 3f;
	
	void Start () {
		anim = GetComponent<MageAnimator>();
		walk = GetComponent<MageWalkingScript>();
		
		modelController = GetComponent<DoubleModelController>();
	}
	
	public override void GoOnMission(WayPoint[] startingWaypoints) {
		walk.WalkToArea(startingWaypoints);
		anim.AnimWalk();
	}
	
	private void DradonDied(GameObject dragon) {
		// The live bolt is left in place but stops emitting and stops homing, so it no longer
		// chases the dead dragon.
		if (iceBolt != null) {
			iceBolt.particleEmitter.emit = false;
			iceBolt.GetComponent<HomingScript>().enabled = false;
			iceBolt.GetComponent<HomingScript>().target = null;
		}
	}
	
	private void CastPointReached() {
		// The handler moves from the old target to the new one, so DradonDied reacts only to the
		// dragon now being attacked.
		if (targetDragon != null) {
			targetDragon.GetComponent<DragonCoordinator>().DragonDiedEvent -= DradonDied;
		}
		targetDragon = ChooseTargetDragon();
		if (targetDragon != null) {
			targetDragon.GetComponent<DragonCoordinator>().DragonDiedEvent += DradonDied;
		}
		
		if (targetDragon == null) {
			walk.WalkToNextCastingPoint();
		} else {
			StartCoroutine(CastCoroutine());
		}
	}
	
	private IEnumerator CastCoroutine() {
		modelController.FaceTo(targetDragon.transform.position);
		
		anim.AnimCast();
		
		// Example timeline: with castIceBoltDelay 3 and a 4-second cast animation, the bolt leaves
		// at 3 seconds and the mage walks on at 4. Either step is skipped if the mage started
		// fleeing in the meantime.
		yield return new WaitForSeconds(castIceBoltDelay);
		
		if (!onRun) {
			CastSpell();
		}

		yield return new WaitForSeconds(anim.GetLengthOfCastAnim() - castIceBoltDelay);
		
		if (!onRun) {
			walk.WalkToNextCastingPoint();
			anim.AnimWalk();
		}
	}
	
	private GameObject ChooseTargetDragon() {
		if (Managers.Objects.DragonManager.GetAllDragons() == null || 
			Managers.Objects.DragonManager.GetAllDragons().Count == 0) {
			return null;
		}
		
		// Random.Range with ints excludes the upper bound, so every dragon in the list can be
		// chosen.
		int chIndex = Random.Range(0, Managers.Objects.DragonManager.GetAllDragons().Count);
		return Managers.Objects.DragonManager.GetAllDragons()[chIndex];
	}
	
	private void CastSpell() {
		if (targetDragon == null) {
			return;
		}
		
		// Cleared for each new bolt so IceBoltHit reacts only to that bolt's first TargetReached.
		iceBoltHitTarget = false;
		
		iceBolt = (GameObject)Instantiate(iceBoltPrefab);
		
		iceBolt.transform.position = transform.position;
		
		iceBolt.GetComponent<HomingScript>().target = targetDragon.transform;
		iceBolt.GetComponent<HomingScript>().TargetReached += IceBoltHit;
	}
	
	private void IceBoltHit(Transform target) {
		if (!iceBoltHitTarget) {
			iceBoltHitTarget = true;
			iceBolt.particleEmitter.emit = false;
			Instantiate(iceBoltHitParticles, target.transform.position, Quaternion.identity);
			
			// Freeze returning true is the signal to spawn a cube at the dragon and hand it over
			// through the IceCube property.
			if (targetDragon.GetComponent<DragonCoordinator>().Freeze()) {
				GameObject cube = (GameObject)Instantiate(iceCubePrefab);
				
				cube.transform.position = targetDragon.transform.position;
				
				targetDragon.GetComponent<DragonCoordinator>().IceCube = cube;
			}
		} 
	}
	
	
	private void RunAwayReached() {
		TriggerHeroLeft();
		Destroy(gameObject, 0.5f);
	}
	
	private void HeroKilled() {
		RunAway();
		
		CreateHeroEssence();
	}
	
	private void HeroHitMessage() {
		anim.AnimHit();
		walk.Pause();
	}
	
	public override void RunAway() {
		MakeMageNonClickable();
		
		onRun = true;
		
		// The cast animation is cancelled here because a running CastCoroutine checks onRun only
		// after each wait.
		anim.StopCast();
		
		anim.AnimRun();
		walk.RunAway();
		
		TriggerHeroOnRun();
	}
	
	void OnDestroy() {
		if (targetDragon != null) {
			targetDragon.GetComponent<DragonCoordinator>().DragonDiedEvent -= DradonDied;
		}
	}
	
	private void MakeMageNonClickable() {
		GetComponentInChildren<BoxCollider>().size = new Vector3(0.01f, 0.01f, 0.01f);
	}
}
