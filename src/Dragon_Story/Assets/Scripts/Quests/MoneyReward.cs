/*
 * A board reward that adds moneyToReward to the player's money once its board is done.
 */
using UnityEngine;

public class MoneyReward : AbstractBoardReward {
	public int moneyToReward = 100;
	
	public override void ApplyReward() {
		Managers.Player.Money += moneyToReward;
	}
	
	public override void ApplyRewardImmediately() {
		
	}
}
