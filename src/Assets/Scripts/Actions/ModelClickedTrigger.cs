/*
 * Sends an on trigger when a ModelClicked message reaches this object.
 */
using UnityEngine;

public class ModelClickedTrigger : AbstractTrigger
{
	private void ModelClicked ()
	{
		SendTriggerOn ();
	}
}
