/*
 * Drives a troll's pursuit of heroes with three timers that Update advances each frame. A search
 * timer picks the nearest hero that is not on the run. Hunting timers then send HuntHeroMessage
 * and, within attackProximity, AttackHeroMessage to the other components on this object. The
 * chosen hero's HeroOnRun and HeroLeft events end the hunt, and a new search runs at once. While
 * SmackHero's coroutine runs, the smacking flag stops hunt and attack messages, and when it ends a
 * hero that is still the target is hit until dead.
 */
using System.Collections;
using UnityEngine;

public class TrollHeroHunter : MonoBehaviour {
	public float checkForHeroTime = 4f;
	public float huntHeroTime = 2f;
	public float proximityCheckerTime = 1f;
	public float attackProximity = 3f;

	/// <summary>
	/// Set from HeroChosen until TargetLost; while it is set, CheckForHero will not pick another
	/// target.
	/// </summary>
	private bool huntingHero;

	private Timer checkForHeroTimer;
	private Timer huntHeroTimer;
	private Timer proximityCheckerTimer;

	/// <summary>
	/// True for the length of a smack; HuntHero and CheckProximity send nothing while it is set.
	/// </summary>
	private bool smacking;

	private AbstractHeroCoordinator targetHero;

	void Start() {
		checkForHeroTimer = new Timer();
		checkForHeroTimer.Time = checkForHeroTime;
		checkForHeroTimer.AutoOff = false;
		checkForHeroTimer.TimeIsUpEvent += CheckForHeroTimed;
		checkForHeroTimer.Active = true;

		huntHeroTimer = new Timer();
		huntHeroTimer.Time = huntHeroTime;
		huntHeroTimer.AutoOff = false;
		huntHeroTimer.TimeIsUpEvent += HuntHero;
		huntHeroTimer.Active = false;

		proximityCheckerTimer = new Timer();
		proximityCheckerTimer.Time = proximityCheckerTime;
		proximityCheckerTimer.AutoOff = false;
		proximityCheckerTimer.TimeIsUpEvent += CheckProximity;
		proximityCheckerTimer.Active = false;
	}

	private void CheckForHeroTimed() {
		CheckForHero();
	}

	private bool CheckForHero() {
		if(huntingHero == true)
			return false;

		AbstractHeroCoordinator hero = null;

		// Starting distance for the search, so a hero 9999 units or more away is never chosen.
		float closestDistance = 9999f;

		foreach(AbstractHeroCoordinator heroCoord in Managers.Objects.HeroManager.GetAllHeroes()) {
			// Heroes already fleeing are skipped, so a target never starts out on the run.
			if(heroCoord.IsOnRun == false) {
				float currentDist = Vector3.Distance(transform.position, heroCoord.transform.position);

				if(currentDist < closestDistance) {
					closestDistance = currentDist;
					hero = heroCoord;
				}
			}
		}

		if(hero != null) {
			HeroChosen(hero);
			return true;
		}

		return false;
	}

	private void HeroChosen(AbstractHeroCoordinator hero) {
		targetHero = hero;
		targetHero.HeroOnRun += HeroRunAway;
		targetHero.HeroLeft += HeroLeft;

		checkForHeroTimer.Active = false;
		huntingHero = true;
		// huntingHero must be set first, or this immediate hunt message would not be sent; it
		// spares waiting a full huntHeroTime.
		HuntHero();

		huntHeroTimer.ResetTime();
		huntHeroTimer.Active = true;

		proximityCheckerTimer.ResetTime();
		proximityCheckerTimer.Active = true;
	}

	private void HeroRunAway(AbstractHeroCoordinator hero)
	{
		TargetLost();
	}

	private void HeroLeft(AbstractHeroCoordinator hero)
	{
		TargetLost();
	}

	private void TargetLost() {
		targetHero.HeroOnRun -= HeroRunAway;
		targetHero.HeroLeft -= HeroLeft;
		targetHero = null;
		
		proximityCheckerTimer.Active = false;
		huntHeroTimer.Active = false;

		huntingHero = false;
		// Retries at once so the troll can switch straight to another hero; the periodic search
		// and LastHeroLostMessage come only when none is free.
		if(!CheckForHero()) {
			checkForHeroTimer.Active = true;

			SendMessage("LastHeroLostMessage");
		}
	}

	private void HuntHero() {
		if(targetHero == null) {
			TargetLost();
			return;
		}

		if(huntingHero == true && smacking == false)
			SendMessage("HuntHeroMessage", targetHero);
	}

	private void CheckProximity() {
		if(targetHero == null) {
			TargetLost();
			return;
		}

		if(huntingHero == true && smacking == false) {
			if(Vector3.Distance(transform.position, targetHero.transform.position) <= attackProximity) {
				SendMessage("AttackHeroMessage", targetHero);
			}
		}
	}

	public void SmackHero(float time) {
		smacking = true;
		StartCoroutine(SmackHeroCoroutine(time));
	}

	private IEnumerator SmackHeroCoroutine(float time) {
		// Remembered so the kill after the wait applies only if the target is unchanged; if the
		// hero fled and another was chosen meanwhile, the new one is spared.
		AbstractHeroCoordinator smackedHero = targetHero;
		audio.Play();
		yield return new WaitForSeconds(time);

		smacking = false;
		if(targetHero != null && targetHero == smackedHero) {
			//убийство героя
			HeroKillingScript heroKilling = targetHero.gameObject.GetComponent<HeroKillingScript>();
			HeroKillingScript2 heroKilling2 = targetHero.gameObject.GetComponent<HeroKillingScript2>();

			if(heroKilling != null) {
				while(!heroKilling.Dead) {
					heroKilling.HeroHit();
				}
			} else if(heroKilling2 != null) {
				while(!heroKilling2.Dead) {
					heroKilling2.HeroHit();
				}
			}
			SendMessage("HeroSmackedMessage");
		}
	}

	void Update() {
		checkForHeroTimer.Update(Time.deltaTime);
		huntHeroTimer.Update(Time.deltaTime);
		proximityCheckerTimer.Update(Time.deltaTime);
	}
}
