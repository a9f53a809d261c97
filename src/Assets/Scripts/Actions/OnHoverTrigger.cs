/*
 * Sends on when the mouse enters this object's collider and off when it leaves.
 */
using UnityEngine;

public class OnHoverTrigger : AbstractTrigger
{
	private void OnMouseEnter ()
	{
		SendTriggerOn ();
	}

	private void OnMouseExit ()
	{
		SendTriggerOff ();
	}
}
