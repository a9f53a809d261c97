/*
 * Button that prices each new chest from the chest manager, keeps its label in step when the chest
 * count changes, and spawns a chest prefab that it hands to the buying manager.
 */
using UnityEngine;
using System.Collections;

public class BuyChestButton : BuyButton {
	
	public override int Price {
		get {
			return Managers.Objects.ChestManager.GetNextChestPrice();
		}
	}
	
	protected override void OnStart() {
		Managers.Objects.ChestManager.ChestNumberChanged += RefreshPrice;
		gameObject.GetComponent<UIButton>().controlIsEnabled = Managers.Player.ChestEnabled;
	}
	
	/// <summary>
	/// Ignores the count it is given and rereads Price, so the label shows whatever the chest
	/// manager asks now.
	/// </summary>
	private void RefreshPrice(int chestCount) {
		string priceString = "" + Price;
		
		SpriteText text = GetComponentInChildren<SpriteText>();
		if (text != null)
			text.Text = priceString;
	}
	
	protected override IEnumerator TurnBuildingOn ()
	{
		Managers.Objects.EditManager.ExitEditMode();
		GameObject newChest = (GameObject) Instantiate(Managers.Prefabs.chestPrefab);
		newChest.transform.localPosition = new Vector3(999f, 999f, 0);
		BuyableItem buyable = newChest.GetComponent<BuyableItem>();
		buyable.Price = Price;
		
		// Waits one frame so the new chest's Start can run before buying mode takes it.
		yield return 0;

		Managers.Objects.BuyingManager.EnterBuyingMode(buyable);
	}
}
