/*
 * Puts the dragon to sleep and wakes it. FallAsleep plays the sleep animation, shows a zzz icon at
 * the BubblePoint child and sets Sleeping. WakeUp clears the flag and removes the icon, then, once
 * the wake-up animation has had time to play, sends WokenUp to the components on this GameObject.
 */
using System;
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(DragonAnimator))]
public class SleepScript : MonoBehaviour
{
	private DragonAnimator animator;

	private GameObject zzzIcon;

	private bool sleeping;

	private GameObject nest;

	public bool Sleeping
	{
		get
		{
			return this.sleeping;
		}
	}

	public GameObject Nest
	{
		get
		{
			return this.nest;
		}
		set
		{
			this.nest = value;
		}
	}

	private void Start()
	{
		this.animator = base.gameObject.GetComponent<DragonAnimator>();
	}

	public void FallAsleep()
	{
		this.animator.AnimSleep();
		this.zzzIcon = (GameObject)UnityEngine.Object.Instantiate(Managers.Prefabs.zzzIconPrefab);
		this.zzzIcon.transform.parent = base.transform.FindChild("BubblePoint");
		this.zzzIcon.transform.localPosition = Vector3.zero;
		this.sleeping = true;
	}

	public void WakeUp()
	{
		this.sleeping = false;
		this.animator.AnimWakeUp();
		if (this.zzzIcon != null)
		{
			UnityEngine.Object.Destroy(this.zzzIcon);
		}
		base.StartCoroutine(this.TriggerWokenUp());
	}

	private IEnumerator TriggerWokenUp()
	{
		yield return new WaitForSeconds(this.animator.GetLenghtOfWakingUpAnim());
		// DontRequireReceiver keeps the message from raising an error when no component has a
		// WokenUp method.
		base.SendMessage("WokenUp", SendMessageOptions.DontRequireReceiver);
		yield break;
	}
}
