/*
 * Click handler that asks the GUI manager to refresh tab two.
 */
using UnityEngine;

public class RefreshTab2 : MonoBehaviour {

	public void OnClick() {
		Managers.Gui.RefreshTab2();
	}
}
