/*
 * A quest that is finished by holding gemsGoal gems of one type across all cave chests. Progress
 * is the count divided by the goal, clamped to 0..1 and recomputed on every gem count change.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MakeGemsQuest : AbstractQuest {
	
	public GEM_TYPE type;

	public int gemsGoal = 3;
	
	public bool removeAtComplete = true;
	
	protected override void OnResolveQuest() {
		Managers.Objects.ChestManager.GemCountChanged -= UpdateProgress;
		
		if(removeAtComplete) {
			// Removes at most gemsGoal gems of the type, in chest order. For example, a goal of 3
			// with 2 matching gems in the first chest and 4 in the second takes both from the
			// first and one from the second.
			int remaining = gemsGoal;
			
			foreach(GameObject chest in Managers.Objects.ChestManager.GetAllCaveChests()) {
				foreach(GemScript gem in chest.GetComponent<Chest>().GetAllGems()) {
					if(gem.type == type && remaining > 0) {
						Destroy(gem.gameObject);
						remaining--;
					}
				}
			}
			
			StartCoroutine( RefreshGemCountCoroutine() );
		}
	}
	
	private IEnumerator RefreshGemCountCoroutine() {
		// Destroy takes effect at the end of the frame, so the count is refreshed one frame later,
		// once the removed gems are gone.
		yield return 0;
		Managers.Objects.ChestManager.TriggerGemCountChanged();
	}
	
	protected override void OnQuestStarted() {
		Managers.Objects.ChestManager.GemCountChanged += UpdateProgress;
		UpdateProgress();
	}
	
	private int CountGems() {
		int count = 0;
		foreach(GameObject chest in Managers.Objects.ChestManager.GetAllCaveChests()) {
			foreach(GemScript gem in chest.GetComponent<Chest>().GetAllGems()) {
				if(gem.type == type) {
					count++;
				}
			}
		}
		
		return count;
	}
	
	public override void UpdateProgress() {
		int count = CountGems();
		
		float progress = (float)count/ (float)gemsGoal;
		
		TriggerQuestProgressChanged( Mathf.Clamp01(progress) );
	}
}
