/*
 * Enables the chef for the player, both when the reward board appears and again when the reward is
 * applied.
 */
using UnityEngine;

public class NewChefReward : NewItemReward {
	public override void ApplyReward() {
		Managers.Player.ChefEnabled = true;
	}
	
	public override void ApplyRewardImmediately() {
		Managers.Player.ChefEnabled = true;
	}
}
