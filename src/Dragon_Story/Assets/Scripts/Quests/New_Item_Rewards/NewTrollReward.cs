/*
 * Reward that turns on the troll. Both apply methods set the same flag.
 */
using UnityEngine;

public class NewTrollReward : NewItemReward {
	
	public override void ApplyReward() {
		Managers.Player.TrollEnabled = true;
	}
	
	public override void ApplyRewardImmediately() {
		Managers.Player.TrollEnabled = true;
	}
}
