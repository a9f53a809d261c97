/*
 * Reward that adds productPrefabsToAdd, by default 4, to the player's available products.
 */
using UnityEngine;

public class ProductReward : AbstractBoardReward {
	public int productPrefabsToAdd = 4;
	
	public override void ApplyReward() {
		Managers.Player.ProductsAvailable += productPrefabsToAdd;
	}
	
	/// <summary>
	/// Immediate application adds nothing. Only ApplyReward changes the product count.
	/// </summary>
	public override void ApplyRewardImmediately() {
		
	}
}
