/*
 * Click handler that asks the GUI manager to refresh tab one.
 */
using UnityEngine;

public class RefreshTab1 : MonoBehaviour {

	public void OnClick() {
		Managers.Gui.RefreshTab1();
	}
}
