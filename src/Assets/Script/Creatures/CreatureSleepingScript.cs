/*
 * Tracks whether the creature is asleep and shows a "zzz" icon at view/BubblePoint while it is.
 * FallAsleep notifies sibling components at once, while WakeUp removes the icon immediately but
 * delays WokenUpMessage by the given seconds, which the coordinators set to the wake-up clip
 * length.
 */
using UnityEngine;
using System.Collections;

public class CreatureSleepingScript : MonoBehaviour {
	private bool sleeping;
	private GameObject zzzIcon;
	private CreatureNest nest;

	public bool Sleeping
	{
		get { return sleeping; }
	}

	public CreatureNest Nest
	{
		get { return nest; }
		set { nest = value; }
	}

	public void FallAsleep()
	{
		SendMessage("FallAsleepMessage");

		// show zzz icon
		zzzIcon = (GameObject) Instantiate(Managers.Prefabs.zzzIconPrefab);
		zzzIcon.transform.parent = transform.FindChild("view/BubblePoint");
		zzzIcon.transform.localPosition = Vector3.zero;

		sleeping = true;
	}

	public void WakeUp(float wakeUpTime)
	{
		sleeping = false;
		
		if (zzzIcon != null)
		{
			Destroy(zzzIcon);
		}

		StartCoroutine(TriggerWokenUp(wakeUpTime));
		
	}
	
	IEnumerator TriggerWokenUp(float wakeUpTime)
	{
		yield return new WaitForSeconds(wakeUpTime);
		
		SendMessage("WokenUpMessage", SendMessageOptions.DontRequireReceiver);
	}
}
