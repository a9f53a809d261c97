/*
 * Buy button that spends essences on every upgrade whose flag is set on it. With too few essences
 * it plays a deny sound and drops a marker; otherwise it deducts price once and grants all flagged
 * upgrades.
 */
using UnityEngine;

public class ShopBuyButton : MonoBehaviour {

	public int price = 100;

	public bool chef2   = false;
	public bool chef3   = false;
	public bool chest2  = false;
	public bool chest3  = false;
	public bool food2   = false;
	public bool food3   = false;
	public bool gnome2  = false;
	public bool gnome3  = false;
	public bool gremlin2= false;
	public bool gremlin3= false;
	public bool troll2  = false;
	public bool troll3  = false;
	
	public void OnClick() {
		Buy();
	}
	
	private void Buy() {
		// Equal amounts pass: with price 100, 100 essences buy the upgrade and leave 0, while 99
		// are denied.
		if (Managers.Player.Essences < price) {
			Managers.Audio.Deny.Play();
			GameObject deniedMarker = (GameObject)Instantiate(Managers.Prefabs.GUIMarker);
			// The marker goes under this button's grandparent at a fixed local offset.
			deniedMarker.transform.parent = transform.parent.parent;
			deniedMarker.transform.localPosition = new Vector3(-12f, 4.4f, -2f);
		} else {
			Managers.Player.Essences -= price;
			Managers.Audio.Cash.Play();
			
			// Each call checks its own flag, so one button can grant several upgrades for a single
			// price.
			BuyChef2();
			BuyChef3();
			BuyChest2();
			BuyChest3();
			BuyFood2();
			BuyFood3();
			BuyGnome2();
			BuyGnome3();
			BuyGremlin2();
			BuyGremlin3();
			BuyTroll2();
			BuyTroll3();
		}
	}
	
	private void BuyChef2 () {
		if (chef2) {
			Managers.Player.Chef2Upgrade = true;
		}
	}
	
	private void BuyChef3 () {
		if (chef3) {
			Managers.Player.Chef3Upgrade = true;
		}
	}
	
	/// <summary>
	/// Chest upgrades also refresh every chest progress display through ChestProgressScript.
	/// </summary>
	private void BuyChest2 () {
		if (chest2) {
			Managers.Player.Chest2Upgrade = true;
			ChestProgressScript.RefreshAllChestProgresses();
		}
	}
	
	private void BuyChest3 () {
		if (chest3) {
			Managers.Player.Chest3Upgrade = true;
			ChestProgressScript.RefreshAllChestProgresses();
		}
	}
	
	private void BuyFood2 () {
		if (food2) {
			Managers.Player.Food2Upgrade = true;
		}
	}
	
	private void BuyFood3 () {
		if (food3) {
			Managers.Player.Food3Upgrade = true;
		}
	}
	
	private void BuyGnome2 () {
		if (gnome2) {
			Managers.Player.Gnome2Upgrade = true;
		}
	}
	
	private void BuyGnome3 () {
		if (gnome3) {
			Managers.Player.Gnome3Upgrade = true;
		}
	}
	
	private void BuyGremlin2 () {
		if (gremlin2) {
			Managers.Player.Gremlin2Upgrade = true;
		}
	}
	
	private void BuyGremlin3 () {
		if (gremlin3) {
			Managers.Player.Gremlin3Upgrade = true;
		}
	}
	
	private void BuyTroll2 () {
		if (troll2) {
			Managers.Player.Troll2Upgrade = true;
		}
	}
	
	private void BuyTroll3 () {
		if (troll3) {
			Managers.Player.Troll3Upgrade = true;
		}
	}
}
