/*
 * Enables the chest for the player, both when the reward board appears and again when the reward
 * is applied.
 */
using UnityEngine;

public class NewChestReward : NewItemReward {
	public override void ApplyReward() {
		Managers.Player.ChestEnabled = true;
	}
	
	public override void ApplyRewardImmediately() {
		Managers.Player.ChestEnabled = true;
	}
}
