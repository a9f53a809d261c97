/*
 * Ties the troll's parts together by turning named messages into animation and movement calls, and
 * keeps the level in step with troll upgrades. sleepCall is set by Sleep and cleared by WakeUp.
 * While it is set, the run, hunt, attack and lost-hero handlers do nothing, so the troll keeps
 * heading for its nest.
 */
using UnityEngine;

[RequireComponent(typeof(TrollLevelScript))]
[RequireComponent(typeof(CreatureWalkingScript))]
[RequireComponent(typeof(CreatureSleepingScript))]
[RequireComponent(typeof(TrollAnimator))]
[RequireComponent(typeof(TrollHeroHunter))]

public class TrollCoordinator : AbstractCreatureCoordinator {
	private CreatureWalkingScript walk;
	private CreatureSleepingScript sleep;
	private TrollAnimator animator;
	private TrollHeroHunter hunter;
	private TrollLevelScript level;

	private bool sleepCall;

	public override bool Sleeping {
		get { return sleep.Sleeping; }
	}

	void Start() {
		walk = GetComponent<CreatureWalkingScript>();
		sleep = GetComponent<CreatureSleepingScript>();
		animator = GetComponent<TrollAnimator>();
		hunter = GetComponent<TrollHeroHunter>();
		level = GetComponent<TrollLevelScript>();

		// The level is refreshed on each later upgrade event and once now for the current state.
		Managers.Player.Troll2Upgraded += RefreshLevel;
		Managers.Player.Troll3Upgraded += RefreshLevel;
		RefreshLevel();
	}

	private void RefreshLevel() {
		level.RefreshLevel();
	}

	public override void WakeUp() {
		sleepCall = false;
		animator.AnimWakeUp();
		sleep.WakeUp(animator.GetLengthOfWakingUpAnim());
		walk.Stop();
	}

	public override void Sleep() {
		sleepCall = true;
		// walk is assigned in Start, so a Sleep before Start only sets sleepCall.
		if(walk != null) {
			walk.WalkToNest();
		}
	}

	private void WalkingMessage() {
		animator.AnimWalk();
	}

	private void IdleMessage() {
		animator.AnimIdle();
	}

	private void NestPositionReached() {
		sleep.FallAsleep();
	}

	private void HeadingToNestMessage() {
		animator.AnimSuperRun();
	}

	private void TargetReachedMessage() {

	}

	private void RunningMessage() {
		if(sleepCall == true)
			return;

		animator.AnimRun();
	}

	private void FallAsleepMessage() {
		animator.AnimSleep();
	}

	private void WokenUpMessage() {
		walk.IdleWaitAndGo();
	}

	private void HuntHeroMessage(AbstractHeroCoordinator hero) {
		if(sleepCall == true)
			return;

		walk.RunToHero(hero);
		animator.AnimRun();
	}

	private void AttackHeroMessage(AbstractHeroCoordinator hero) {
		if(sleepCall == true)
			return;

		// Movement stops and RunningToHero is cleared before the smack, which is timed to the
		// attack clip's length.
		animator.AnimAttack();
		walk.Stop();
		walk.RunningToHero = false;
		hunter.SmackHero(animator.GetLengthOfAttackAnim());
	}

	private void HeroSmackedMessage() {
		Managers.Objects.Achievements.TrollKills++;
	}

	private void LastHeroLostMessage() {
		if(sleepCall == true)
			return;

		// With no hero left, the current run is stopped before the idle-wait-and-go step.
		walk.Stop();
		walk.IdleWaitAndGo();
	}
}
