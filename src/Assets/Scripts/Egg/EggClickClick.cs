/*
 * Shows clickObject once delayBeforeClick seconds of counted time pass without a crack, and hides
 * it again when the sibling EggScript raises EggCracked. When dayOnly is set, night frames are not
 * counted, so night pauses the countdown rather than resetting it.
 */
using UnityEngine;

[RequireComponent(typeof(EggScript))]
public class EggClickClick : MonoBehaviour
{
	private Timer timer;

	public float delayBeforeClick = 30f;

	public bool dayOnly = true;

	public GameObject clickObject;

	private void Start()
	{
		// Passing null hides the hint at start but leaves the timer running; only the egg handed
		// over by EggCracked also stops it.
		this.HideClickClick(null);
		base.GetComponent<EggScript>().EggCracked += new EggScript.EggCrackedHandler(this.HideClickClick);
		this.timer = new Timer();
		this.timer.Time = this.delayBeforeClick;
		this.timer.AutoOff = true;
		this.timer.TimeIsUpEvent += new Timer.TimeDelegate(this.ShowClickClick);
		this.timer.Active = true;
	}

	private void Update()
	{
		if (this.dayOnly && Managers.Objects.CaveGameManager.IsNight)
		{
			return;
		}
		this.timer.Update(Time.deltaTime);
	}

	private void ShowClickClick()
	{
		this.clickObject.SetActiveRecursively(true);
	}

	private void HideClickClick(EggScript egg)
	{
		this.clickObject.SetActiveRecursively(false);
		if (egg != null)
		{
			this.timer.Active = false;
		}
	}
}
