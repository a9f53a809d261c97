/*
 * Sets a ManualTrigger on or off for each of twelve achievements, according to whether
 * AchievementManager reports it earned. Setting earnedSendsOn to false inverts the mapping. Every
 * trigger field must be assigned, because SendTrigger calls it without a null check.
 */
using UnityEngine;
using System.Collections;

public class Achievements : MonoBehaviour {

	public bool earnedSendsOn = true;

	public ManualTrigger achievementAllGems;

	public ManualTrigger achievementAllJewels;

	public ManualTrigger achievementAllMoney;

	public ManualTrigger achievementDebris;

	public ManualTrigger achievementGameCompleted;

	public ManualTrigger achievementGemsInNight;

	public ManualTrigger achievementHeroesChained;

	public ManualTrigger achievementMoneyInNight;

	public ManualTrigger achievementNoDragonDeath;

	public ManualTrigger achievementPopulation;

	public ManualTrigger achievementTrollKills;

	public ManualTrigger achievementWorm;
	
	IEnumerator Start() {
		// Defers the reads to the next frame, after other objects' Start calls for this frame have
		// run.
		yield return 0;
		SendTrigger(achievementAllGems, AchievementManager.GetInstance().AchievementGemsCollectedAlreadyEarned);
		SendTrigger(achievementAllJewels, AchievementManager.GetInstance().AchievementJewelsForgedAlreadyEarned);
		SendTrigger(achievementAllMoney, AchievementManager.GetInstance().AchievementMoneyEarnedAlreadyEarned);
		SendTrigger(achievementDebris, AchievementManager.GetInstance().AchievementDebrisRemovedAlreadyEarned);
		SendTrigger(achievementGameCompleted, AchievementManager.GetInstance().AchievementGameCompletedAlreadyEarned);
		SendTrigger(achievementGemsInNight, AchievementManager.GetInstance().AchievementGemsUsedInNightAlreadyEarned);
		SendTrigger(achievementHeroesChained, AchievementManager.GetInstance().AchievementHeroesChainedInRowAlreadyEarned);
		SendTrigger(achievementMoneyInNight, AchievementManager.GetInstance().AchievementMoneyEarnedInNightAlreadyEarned);
		SendTrigger(achievementNoDragonDeath, AchievementManager.GetInstance().AchievementNoDragonDeathAlreadyEarned);
		SendTrigger(achievementPopulation, AchievementManager.GetInstance().AchievementCavePopulationAlreadyEarned);
		SendTrigger(achievementTrollKills, AchievementManager.GetInstance().AchievementTrollKillsAlreadyEarned);
		SendTrigger(achievementWorm, AchievementManager.GetInstance().AchievementWormFoundAlreadyEarned);
	}
	
	/// <summary>
	/// Truth table: if earnedSendsOn and earned, or neither, send on; otherwise send off.
	/// </summary>
	private void SendTrigger(ManualTrigger trigger, bool earned) {
		if (earnedSendsOn) {
			if (earned) {
				trigger.SendTriggerOnManually();
			} else {
				trigger.SendTriggerOffManually();
			}
		} else {
			if (earned) {
				trigger.SendTriggerOffManually();
			} else {
				trigger.SendTriggerOnManually();
			}
		}
	}

}
