/*
 * A quest that is finished when the player's money reaches moneyGoal. Progress follows
 * MoneyChanged: 50 of 100 gives 0.5, and 250 is clamped to 1. Resolving can deduct the goal from
 * the player's money.
 */
using UnityEngine;

public class MakeMoneyQuest : AbstractQuest {
	public int moneyGoal = 100;
	
	public bool removeAtComplete = true;

	protected override void OnResolveQuest() {
		Managers.Player.MoneyChanged -= UpdateProgress;
		
		if(removeAtComplete) {
			Managers.Player.Money -= moneyGoal;
		}
	}
	
	protected override void OnQuestStarted() {
		Managers.Player.MoneyChanged += UpdateProgress;
		UpdateProgress();
	}
	
	public override void UpdateProgress() {
		UpdateProgress(0,Managers.Player.Money);
	}
	
	private void UpdateProgress(int oldValue, int newValue) {		
		float progress = newValue/ (float)moneyGoal;
		
		TriggerQuestProgressChanged( Mathf.Clamp01(progress) );
	}
}
