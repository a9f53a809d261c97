using UnityEngine;
using System.Collections;

public class EscapeMenuScript : MonoBehaviour {

	private TransitionScript transition;
	private ManualTrigger triggerPause;
	private ChangeTimeScaleAction timeScaleAction;
	
	// used for the time between EscapeMenu is called, and game is paused
	// so that feedbacks(sounds, animations) can be run
	private bool shouldPause;

	// Use this for initialization
	void Start () {
		transition = GetComponent<TransitionScript>();
		triggerPause = GetComponent<ManualTrigger>();
		timeScaleAction = GetComponent<ChangeTimeScaleAction>();
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetButtonDown("Cancel")){
			TryToTriggerMenuButNoInEditMode();
		}
	}

	public void TriggerEscapeMenu() {
		if(transition.IsShown) {
			Unpause ();
			transition.Hide();
		} else {
			transition.Show();
			Pause();
		} 
	}

	public void TryToTriggerMenuButNoInEditMode() {
		// The Cancel key is ignored while in edit mode.
		if(!Managers.Objects.EditManager.InEditMode) {
			TriggerEscapeMenu();
		}
	}

	private void Pause() {
		StartCoroutine(PauseCoroutine());
	}

	private IEnumerator PauseCoroutine() {
		shouldPause = true;
		
		// Closing within this second runs Unpause, which clears shouldPause and so cancels the
		// pending pause.
		yield return new WaitForSeconds(1f);
		
		if(shouldPause){
			timeScaleAction.changeGradually = true;
			triggerPause.SendTriggerOnManually();
		}
	}
	
	private void Unpause() {
		// Unpausing is immediate, while pausing changes time scale gradually.
		timeScaleAction.changeGradually = false;
		triggerPause.SendTriggerOffManually();
		shouldPause = false;
	}
}
