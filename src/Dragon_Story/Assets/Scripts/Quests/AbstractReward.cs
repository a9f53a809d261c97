/*
 * Base for quest rewards: a display object, two ways to apply the reward, and a RewardDone event
 * that subclasses raise through TriggerRewardDone when their display finishes.
 */
using UnityEngine;

public abstract class AbstractReward : MonoBehaviour {
	
	public delegate void RewardHandler();
	public event RewardHandler RewardDone;	
	
	protected void TriggerRewardDone() {
		if(RewardDone != null) RewardDone();
	}
	
	public abstract GameObject GetRewardDisplay();
	public abstract void ApplyReward();
	public abstract void ApplyRewardImmediately();
}
