/*
 * Reward that turns on the gremlin. Both apply methods set the same flag.
 */
using UnityEngine;

public class NewGremlinReward : NewItemReward {
	
	public override void ApplyReward() {
		Managers.Player.GremlinEnabled = true;
	}
	
	public override void ApplyRewardImmediately() {
		Managers.Player.GremlinEnabled = true;
	}
}
