/*
 * Relays both triggers, with the inherited triggerID, to another game object through SendMessage.
 * That object is either the assigned one or, when findByName is set, one found by name at Start.
 * With no object, triggers are dropped.
 */
using UnityEngine;

public class ForwardTriggerToGameObjectAction : AbstractAction
{
	public bool findByName;

	public GameObject gameObjectToForward;
	public string gameObjectToForwardName;

	private void Start ()
	{
		if (findByName) {
			gameObjectToForward = GameObject.Find (gameObjectToForwardName);
		}
	}

	protected override void DoTriggerOn ()
	{
		if (gameObjectToForward != null) {
			gameObjectToForward.SendMessage ("TriggerOn", triggerID);
		}
	}
	
	protected override void DoTriggerOff ()
	{
		if (gameObjectToForward != null) {
			gameObjectToForward.SendMessage ("TriggerOff", triggerID);
		}
	}
}
