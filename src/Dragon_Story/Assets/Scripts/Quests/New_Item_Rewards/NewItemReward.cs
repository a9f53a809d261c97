/*
 * Base for unlock rewards. Before building the display, it brings in the configured panel and
 * refreshes three GUI tabs.
 */
using UnityEngine;

public abstract class NewItemReward : AbstractBoardReward {
	public UIPanelManager panelManager;
	public UIPanelBase panel;
	
	public override GameObject GetRewardDisplay() {
		panelManager.BringIn(panel);
		
		Managers.Gui.RefreshTab1();
		Managers.Gui.RefreshTab2();
		Managers.Gui.RefreshTab3();
		
		return base.GetRewardDisplay();
	}	
}
