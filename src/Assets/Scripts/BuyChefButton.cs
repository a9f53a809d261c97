/*
 * Shop button for the chef. It is disabled at start when a chef already exists or chefs are not
 * enabled for the player. Buying spawns a chef under the cave, gives it the price and hands it to
 * buying mode one frame later.
 */
using UnityEngine;
using System.Collections;

public class BuyChefButton : BuyButton {

	public int price;

	public override int Price {
		get {
			return price;
		}
	}

	protected override void OnStart() {
		if(Managers.Objects.Chef != null || !Managers.Player.ChefEnabled) { // can only have one chef
			gameObject.GetComponent<UIButton>().controlIsEnabled = false;
		}
	}

	protected override IEnumerator TurnBuildingOn ()
	{
		Managers.Objects.EditManager.ExitEditMode();
		GameObject chef = (GameObject) Instantiate(Managers.Prefabs.chefPrefab);
		chef.transform.parent = Managers.Objects.Cave.transform;

		// The new chef starts at a distant position until buying mode takes over.
		chef.transform.localPosition = new Vector3(999f, 999f, 0);
		
		BuyableItem buyable = chef.GetComponent<BuyableItem>();
		buyable.Price = Price;
		
		// Waits one frame before buying mode receives the item.
		yield return 0;

		Managers.Objects.BuyingManager.EnterBuyingMode(buyable);
	}
}
