/*
 * Click handler that toggles the selling manager into or out of selling mode.
 */
using UnityEngine;

public class SellButton : MonoBehaviour {

	public void OnClick() {
		if (Managers.Objects.SellingManager.Selling) {
			Managers.Objects.SellingManager.ExitSellingMode();
		} else {
			Managers.Objects.SellingManager.EnterSellingMode();
		}
	}
}
