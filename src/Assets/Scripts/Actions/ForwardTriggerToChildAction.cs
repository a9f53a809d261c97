/*
 * Relays both triggers, with the inherited triggerID, to a child found by childName through
 * SendMessage. The child is looked up once at Start, or on every trigger when findChildAtStart is
 * off, which also finds children added later.
 */
using UnityEngine;

public class ForwardTriggerToChildAction : AbstractAction
{
	public string childName;
	public bool findChildAtStart = true;

	private GameObject child;

	private void Start ()
	{
		if (findChildAtStart) {
			child = transform.FindChild (childName).gameObject;
		}
	}

	protected override void DoTriggerOn ()
	{
		if (!findChildAtStart) {
			child = transform.FindChild (childName).gameObject;
		}
		child.SendMessage ("TriggerOn", triggerID);
	}
	
	protected override void DoTriggerOff ()
	{
		if (!findChildAtStart) {
			child = transform.FindChild (childName).gameObject;
		}
		child.SendMessage ("TriggerOff", triggerID);
	}
}
