/*
 * Shop button for food racks. Its price is the food manager's next-rack price, so the label is
 * rewritten every time the rack count changes.
 */
using UnityEngine;
using System.Collections;

public class BuyFoodRackButton : BuyButton {
	
	public override int Price {
		get {
			return Managers.Food.GetNextFoodRackPrice();
		}
	}

	protected override void OnStart ()
	{
		// The handler ignores the count argument and re-reads Price; the null check covers a
		// missing text child.
		Managers.Food.FoodRacksChanged += delegate(int foodRacksCount) {
			SpriteText text = GetComponentInChildren<SpriteText>();
			if (text != null)
				text.Text = "" + Price;
		};
		gameObject.GetComponent<UIButton>().controlIsEnabled = Managers.Player.FoodRackEnabled;
	}

	protected override IEnumerator TurnBuildingOn ()
	{
		Managers.Objects.EditManager.ExitEditMode();
		GameObject newRack = (GameObject) Instantiate(Managers.Prefabs.foodRackPrefab);
		newRack.transform.localPosition = new Vector3(999f, 999f, 0);
		BuyableItem buyable = newRack.GetComponent<BuyableItem>();
		// The price is captured when the rack is spawned, before buying mode begins.
		buyable.Price = Price;

		yield return 0;
		
		Managers.Objects.BuyingManager.EnterBuyingMode(buyable);
	}
}
