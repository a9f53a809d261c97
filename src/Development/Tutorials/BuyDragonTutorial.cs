/*
 * Waits for a swap into the cave, then half a second later brings in the dragon panel, shows the
 * tutorial and unsubscribes from swaps. While shown, it disables the night GUI, enlarges the buy
 * button's collider and advances when edit mode is entered. UnHookMe re-enables the night GUI.
 */
using UnityEngine;
using System.Collections;

public class BuyDragonTutorial : ArrowTutorial {
	public UIPanelManager panelManager;
	public UIPanelBase panelWithDragon;
	public UIButton dragonBuyButton;

	
	void Start() {
        Managers.Objects.CaveJewelerySwapManager.Swap += Swap;
	}
	
	void Swap(bool toCave) {
		if (toCave)
			StartCoroutine(SwapCoroutine());
	}

	IEnumerator SwapCoroutine(){
		yield return new WaitForSeconds(.5f);
		panelManager.BringIn(panelWithDragon);
		Show();
		Managers.Objects.CaveJewelerySwapManager.Swap -= Swap;
	}

	protected override void HookMe()
	{
        Managers.Gui.DisableNightGUI();
		dragonBuyButton.GetComponent<BoxCollider>().size = new Vector3(3, 3, .1f);
        Managers.Objects.EditManager.EditModeEntered += MoveNext;
	}
	
	protected override void UnHookMe()
	{
        Managers.Objects.EditManager.EditModeEntered -= MoveNext;
        Managers.Gui.EnableNightGUI();
    }
}
