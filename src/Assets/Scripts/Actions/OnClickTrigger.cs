/*
 * Sends an on trigger when the mouse is pressed over this object's collider.
 */
using UnityEngine;

public class OnClickTrigger : AbstractTrigger
{
	private void OnMouseDown ()
	{
		SendTriggerOn ();
	}
}
