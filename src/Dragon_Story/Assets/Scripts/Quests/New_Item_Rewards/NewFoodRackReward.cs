/*
 * Reward that turns on the player's food rack. Both apply methods set the same flag.
 */
using UnityEngine;

public class NewFoodRackReward : NewItemReward {
	
	public override void ApplyReward() {
		Managers.Player.FoodRackEnabled = true;
	}
	
	public override void ApplyRewardImmediately() {
		Managers.Player.FoodRackEnabled = true;
	}
}
