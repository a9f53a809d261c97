/*
 * On the on trigger, hides every MeshRenderer on this object and its children, and shows them
 * again on the off trigger. swapOnOff reverses this. The renderers are gathered anew on each call.
 */
using UnityEngine;

public class MeshRendererDisablingAction : AbstractAction
{
	public bool swapOnOff;

	protected override void DoTriggerOn ()
	{
		MeshRenderer[] renderers = GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer renderer in renderers) {
			renderer.enabled = swapOnOff;
		}
	}
	
	protected override void DoTriggerOff ()
	{
		MeshRenderer[] renderers = GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer renderer in renderers) {
			renderer.enabled = !swapOnOff;
		}
	}
}
