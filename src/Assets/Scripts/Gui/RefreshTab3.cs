/*
 * Click handler that asks the GUI manager to refresh tab three.
 */
using UnityEngine;

public class RefreshTab3 : MonoBehaviour {

	public void OnClick() {
		Managers.Gui.RefreshTab3();
	}
}
