/*
 * A reward that only shows its board and grants nothing, so both apply methods are empty.
 */
using UnityEngine;

public class InfoReward : AbstractBoardReward {
	public override void ApplyReward() {
		
	}
	
	public override void ApplyRewardImmediately() {
		
	}
}
