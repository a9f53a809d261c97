/*
 * Runs the removal of one debris object. A click hands the debris to a free gnome, and the gnome's
 * work runs a countdown whose progress shows on a child bar. When the timer's TimeIsUpEvent fires,
 * RemoveDebris raises the population cap, may spawn treasure, fires the ManualTrigger and
 * DebrisRemoved, and deactivates the object. Edit mode switches clicks and the collider size, and
 * the save hooks carry the remaining countdown across a save and load.
 */
using UnityEngine;

[RequireComponent(typeof(ManualTrigger))]
public class Debris : MonoBehaviour {

	public float timeToRemove = 60;
	public int popCapIncreasement = 1;
	public GameObject progressBarPrefab;

	/// <summary>
	/// Created in Awake with timeToRemove as its length, and wired so that it firing calls
	/// RemoveDebris.
	/// </summary>
	private Timer timer;
	private GameObject progressBar;
	private UIProgressBar progress;
	
	private bool progressFading;
	private float fadeTime = 1;
	/// <summary>
	/// Counts down from fadeTime to 0 while the bar fades out, and sets the bar's alpha as
	/// actualFadeTime / fadeTime.
	/// </summary>
	private float actualFadeTime;

	private bool beingRemoved;
	
	public GameObject workingIconPrefab;
	private GameObject workingIcon;
	
	public Vector3 colliderSize = Vector3.one;
	
	//treasures
	public GameObject treasurePrefab;
	public bool spawnTreasure;
	public int treasureValue = 100;
	
	public bool alreadyRemoved;
	
	//debris will not be removed when clicked during edit
	private bool clickEnabled = true;
	
	public delegate void DebrisHandler();
	public event DebrisHandler DebrisRemoved;
	public event DebrisHandler WorkCancelled; //Event for gnomes so they can know that their job is cancelled
	
	/// <summary>
	/// -1 means there is no countdown to restore; BeforeSave fills it and AfterLoad reads it.
	/// </summary>
	public float debrisRemovingRemainingTime = -1;
	
	
	public bool BeingRemoved { get { return beingRemoved; } }
	
	void Awake() {
		timer = new Timer();
		timer.Time = timeToRemove;
		timer.AutoOff = true;
		timer.TimeIsUpEvent += RemoveDebris;
		timer.Active = false; 
	}
	
	void Start() {
		Managers.Objects.EditManager.EditModeEntered += EditOn;
		Managers.Objects.EditManager.EditModeExited += EditOff;
		SaveGameManager.instance.CallWhenDoneLoading(AfterLoad);
		SaveGameManager.instance.CallBeforeSave(BeforeSave);
	}
	
	void BeforeSave() {
		debrisRemovingRemainingTime = timer.RemainingTime;
	}
	
	void AfterLoad() {
		// A value of 0 or less is ignored, so the timer keeps its Awake setup.
		if (debrisRemovingRemainingTime > 0) {
			timer.LoadRemainingTime(debrisRemovingRemainingTime);
		}
	}
	
	void Update() {
		timer.Update(Time.deltaTime);
		if (timer.Active) {
			// Fraction done, so with Time 60 and 15 seconds left the bar shows 0.75.
			progress.Value = 1 - timer.RemainingTime / timer.Time;
		}
		
		if (progressFading && progress != null) {
			actualFadeTime -= Time.deltaTime;
			if (actualFadeTime <= 0) {
				actualFadeTime = 0;
				progressFading = false;
			}
			// Lerp(1, 0, t) is 1 - t, so with 0.25 of a 1-second fade left, t is 0.75 and alpha is
			// 0.25.
			float alpha = Mathf.Lerp(1, 0, 1 - actualFadeTime / fadeTime);
			progress.SetColor(new Color(1, 1, 1, alpha));
		}
	}
	
	public void WorkStarted(float workingStrength) {
		ShowProgress();
		// Stronger work shortens the countdown, so 60 seconds at strength 2 becomes 30.
		timer.RemapTime(timeToRemove / workingStrength);
		timer.Active = true;
	}
	
	public void WorkStopped() {
		HideProgress();
		timer.Active = false;
	}
	
	private void RemoveDebris() {
		//Do not listen to edit mode anymore
		Managers.Objects.EditManager.EditModeEntered -= EditOn;
		Managers.Objects.EditManager.EditModeExited -= EditOff;
		
		int oldCap = Managers.Player.CavePopulationCap;
		Managers.Player.CavePopulationCap += popCapIncreasement;
		int newCap = Managers.Player.CavePopulationCap;
		// The change is read back from the property instead of taken from popCapIncreasement, so
		// the popup text appears only when the cap really grew.
		int diff = newCap - oldCap;
		
		if (diff > 0) {
			GameObject populationAdded = (GameObject) Instantiate(Managers.Prefabs.infoTextBig);
			populationAdded.transform.position = transform.position;
			populationAdded.GetComponentInChildren<SpriteText>().Text = "+" + diff + " population";
		}
		
		CreateTreasure();
		
		GetComponent<ManualTrigger>().SendTriggerOnManually();
		
		if (DebrisRemoved != null)
			DebrisRemoved();
		
		EditSwapScript ess = GetComponent<EditSwapScript>();
		if (ess != null) {
			ess.OnDestroyMe();
		}
		
		Managers.Objects.Achievements.DebrisRemoved++;
		
		GameObject particles = (GameObject) Instantiate(Managers.Prefabs.debrisRemovedParticles, transform.position, Quaternion.identity);
		Destroy(particles, 5);
		
		alreadyRemoved = true; 
		
		// alreadyRemoved is now true, so this deactivates the debris and all its children.
		gameObject.SetActiveRecursively(!alreadyRemoved); 
	}
	
	/// <summary>
	/// Re-applies the saved removal state, deactivating the object if it was removed before.
	/// </summary>
	public void RestoreRemovalStatus() {
		gameObject.SetActiveRecursively(!alreadyRemoved); 
	} 
	
	private void CreateTreasure() {
		if (spawnTreasure) {
			GameObject treasure = (GameObject) Instantiate(treasurePrefab);
			treasure.transform.position = transform.position;
			treasure.transform.parent = Managers.Objects.SweepingFloor.transform;
			treasure.GetComponent<TreasureScript>().TreasureValue = treasureValue;
		}
	}
	
	private void ModelClicked() {
		// Clicks are ignored while a gnome already works here or while edit mode is on; with no
		// free gnome, nothing happens.
		if (BeingRemoved || !clickEnabled)
			return;
		GnomeCoordinator gc = Managers.Objects.CreatureManager.GetNonEngagedGnome();
		if (gc != null) {
			gc.RemoveDebris(this);
			this.beingRemoved = true;
			ShowWorkingIcon();
		}
	}
	
	public void CancelWork() {
		WorkStopped();
		this.beingRemoved = false;
		HideWorkingIcon();
		
		if (WorkCancelled != null)
			WorkCancelled();
	}
	
	private void ShowProgress() {
		// The bar is built once and kept. Its first value comes from the timer, so resumed work
		// starts at partial progress.
		if (progressBar == null) {
			progressBar = (GameObject) Instantiate(progressBarPrefab);
			progressBar.transform.parent = transform;
			progressBar.transform.localPosition = new Vector3(-1f, 0.5f, -2f);
			progress = progressBar.GetComponent<UIProgressBar>();
			progress.Value = 1 - timer.RemainingTime / timer.Time;
			}
		// Stops any fade still running from an earlier HideProgress and makes the bar fully opaque
		// again.
		progressFading = false;
		progress.SetColor(Color.white);
	}
	
	private void HideProgress() {
		progressFading = true;
		actualFadeTime = fadeTime;
	}
	
	private void ShowWorkingIcon() {
		if (workingIcon == null) {
			workingIcon = (GameObject) Instantiate(workingIconPrefab);
			workingIcon.transform.parent = transform;
			workingIcon.transform.localPosition = new Vector3(0.5f, 0.25f, -1f);
			workingIcon.GetComponentInChildren<ModelObjectClickedScript>().ObjectClicked += CancelWork;
		}
	}
	
	private void HideWorkingIcon() {
		if (workingIcon != null) {
			// The CancelWork handler is detached before the icon is destroyed.
			workingIcon.GetComponentInChildren<ModelObjectClickedScript>().ObjectClicked -= CancelWork;
			Destroy(workingIcon);
		}
	}
	
	public void MakeNonClickable() {
		if (!alreadyRemoved) { 
			// The collider under the "view" child is shrunk to a tiny cube instead of being
			// disabled. Removed debris is skipped.
			transform.FindChild("view").GetComponentInChildren<BoxCollider>().size = new Vector3(0.01f, 0.01f, 0.01f);
		}
	}
	
	public void MakeClickable() {
		if (!alreadyRemoved) { 		
			transform.FindChild("view").GetComponentInChildren<BoxCollider>().size = colliderSize;
		}
	}
	
	private void EditOff() {
		clickEnabled = true;
		// After edit mode, debris stays unclickable when no gnome is free to take the job.
		if (Managers.Objects.CreatureManager.GetNonEngagedGnome() == null) {
			MakeNonClickable();
		}
		if (workingIcon != null) {
			workingIcon.GetComponentInChildren<ModelObjectClickedScript>().ObjectClicked += CancelWork;
		}
	}
	
	private void EditOn() {
		// During edit mode the full collider is restored but clicks are ignored, and the icon no
		// longer cancels work.
		clickEnabled = false;
		MakeClickable();
		if (workingIcon != null) {
			workingIcon.GetComponentInChildren<ModelObjectClickedScript>().ObjectClicked -= CancelWork;
		}
	}
	
	public static void MakeAllDebrisesClickable() {
		// Only debris under the shared Debrises object is touched. Removed debris is inactive, so
		// this call does not return it.
		Debris[] debrises = Managers.Objects.Debrises.GetComponentsInChildren<Debris>();
		foreach (Debris debris in debrises) {
			debris.MakeClickable();
		}
	}
	
	public static void MakeAllDebrisesNonClickable() {
		Debris[] debrises = Managers.Objects.Debrises.GetComponentsInChildren<Debris>();
		foreach (Debris debris in debrises) {
			debris.MakeNonClickable();
		}
	}
}
