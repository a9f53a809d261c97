/*
 * Holds the on flag that subclasses check. TriggerOn sets it for any trigger ID, and nothing here
 * clears it.
 */
using UnityEngine;

public class AbstractCheat : MonoBehaviour
{
	public bool Activated
	{
		get
		{
			return this.activated;
		}
		set
		{
			this.activated = value;
		}
	}

	private bool activated;

	public void TriggerOn(int triggerID)
	{
		this.Activated = true;
	}
}
