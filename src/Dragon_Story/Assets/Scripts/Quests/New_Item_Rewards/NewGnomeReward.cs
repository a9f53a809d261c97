/*
 * Reward that turns on the gnome. Both apply methods set the same flag.
 */
using UnityEngine;

public class NewGnomeReward : NewItemReward {
	
	public override void ApplyReward() {
		Managers.Player.GnomeEnabled = true;
	}
	
	public override void ApplyRewardImmediately() {
		Managers.Player.GnomeEnabled = true;
	}
}
