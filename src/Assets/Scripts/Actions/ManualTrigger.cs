/*
 * Adds only a triggerName field to the inherited trigger behaviour.
 */
using UnityEngine;

public class ManualTrigger : AbstractTrigger
{
	public string triggerName = string.Empty;
}
