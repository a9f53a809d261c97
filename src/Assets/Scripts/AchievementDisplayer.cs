/*
 * Shows a timed on-screen popup and plays a sound whenever the AchievementManager reports an
 * achievement. A coroutine Start waits briefly and then subscribes one handler per achievement
 * event. Each handler passes its own prefab to ShowAchievement, which spawns it at a fixed
 * position and schedules it to be destroyed. The prefabs, sound, position and display time are
 * public fields set on the component.
 */
using UnityEngine;
using System.Collections;

public class AchievementDisplayer : MonoBehaviour
{
	public AudioClip achievementEarnedSound;

	public GameObject achievementGemsInNightPrefab;
	public GameObject achievementHeroesChainedPrefab;
	public GameObject achievementMoneyInNightPrefab;
	public GameObject achievementGemsCollectedPrefab;
	public GameObject achievementMoneyEarnedPrefab;
	public GameObject achievementNoDragonDeathPrefab;
	public GameObject achievementWormPrefab;
	public GameObject achievementGameCompletedPrefab;
	public GameObject achievementDebrisPrefab;
	public GameObject achievementPopulationPrefab;
	public GameObject achievementTrollKillsPrefab;
	public GameObject achievementJewelsForgedPrefab;

	public Vector3 achievementPosition = Vector3.zero;
	public float achievementShowTime = 3;

	/// <summary>
	/// Delay in seconds before Start subscribes to the achievement events. Any event raised during
	/// this delay has no handler from this component, so it shows no popup.
	/// </summary>
	private float ignoranceTime = 1;

	/// <summary>
	/// Because Start returns IEnumerator, Unity runs it as a coroutine and resumes it after the
	/// WaitForSeconds. The event subscriptions therefore happen only after ignoranceTime has
	/// elapsed, not on the first frame.
	/// </summary>
	private IEnumerator Start()
	{
		yield return new WaitForSeconds(ignoranceTime);

		AchievementManager achievements = AchievementManager.GetInstance();
		
		achievements.AchievementGemsUsedInNightEarned += ShowGemsInNightAchievement;
		achievements.AchievementHeroesChainedInRowEarned += ShowHeroesChainedAchievement;
		achievements.AchievementMoneyEarnedInNightEarned += ShowMoneyInNightAchievement;
		achievements.AchievementGemsCollectedEarned += ShowGemsCollectedAchievement;
		achievements.AchievementMoneyEarnedEarned += ShowMoneyEarnedAchievement;
		achievements.AchievementNoDragonDeathInDaysEarned += ShowNoDragonDeathAchievement;
		achievements.AchievementWormFoundEarned += ShowWormAchievement;
		achievements.AchievementGameCompletedEarned += ShowGameCompletedAchievement;
		achievements.AchievementDebrisRemovedEarned += ShowDebrisAchievement;
		achievements.AchievementCavePopulationEarned += ShowPopulationAchievement;
		achievements.AchievementTrollKillsEarned += ShowTrollKillsAchievement;
		achievements.AchievementJewelsForgedEarned += ShowJewelsForgedAchievement;
	}

	private void ShowGemsInNightAchievement()
	{
		ShowAchievement(achievementGemsInNightPrefab);
	}

	private void ShowHeroesChainedAchievement()
	{
		ShowAchievement(achievementHeroesChainedPrefab);
	}

	private void ShowMoneyInNightAchievement()
	{
		ShowAchievement(achievementMoneyInNightPrefab);
	}

	private void ShowGemsCollectedAchievement()
	{
		ShowAchievement(achievementGemsCollectedPrefab);
	}

	private void ShowMoneyEarnedAchievement()
	{
		ShowAchievement(achievementMoneyEarnedPrefab);
	}

	private void ShowNoDragonDeathAchievement()
	{
		ShowAchievement(achievementNoDragonDeathPrefab);
	}

	private void ShowWormAchievement()
	{
		ShowAchievement(achievementWormPrefab);
	}

	private void ShowGameCompletedAchievement()
	{
		ShowAchievement(achievementGameCompletedPrefab);
	}

	private void ShowDebrisAchievement()
	{
		ShowAchievement(achievementDebrisPrefab);
	}

	private void ShowPopulationAchievement()
	{
		ShowAchievement(achievementPopulationPrefab);
	}

	private void ShowTrollKillsAchievement()
	{
		ShowAchievement(achievementTrollKillsPrefab);
	}

	private void ShowJewelsForgedAchievement()
	{
		ShowAchievement(achievementJewelsForgedPrefab);
	}

	/// <summary>
	/// The copy is created with no rotation at achievementPosition, so two achievements that fire
	/// close together overlap at the same spot. Assigning the clip and calling Play on the
	/// GameObject's AudioSource restarts the sound if it is already playing. Destroy with a delay
	/// removes each copy on its own after achievementShowTime seconds.
	/// </summary>
	private void ShowAchievement(GameObject achievementPrefab)
	{
		GameObject achievementInstance = (GameObject)Instantiate(achievementPrefab, achievementPosition, Quaternion.identity);
		audio.clip = achievementEarnedSound;
		audio.Play();

		Destroy(achievementInstance, achievementShowTime);
	}
}
