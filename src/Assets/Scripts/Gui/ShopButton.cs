/*
 * Forwards Show and Hide calls to the assigned Shop panel.
 */
using UnityEngine;

public class ShopButton : MonoBehaviour {

	public Shop shop;
	
	public void Show() {
		shop.Show();
	}
	
	public void Hide() {
		shop.Hide();
	}
}
