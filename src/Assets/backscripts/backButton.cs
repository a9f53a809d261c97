/*
 * Back button that leaves edit mode if active and toggles the escape menu, hiding itself by day
 * and showing itself at night.
 */
using UnityEngine;

public class backButton : MonoBehaviour {
	
	void Start() {
			Managers.Objects.CaveGameManager.DayStarted += DayStarted;
			Managers.Objects.CaveGameManager.NightStarted += NightStarted;
	}
	
	public void OnClick() {
		if(Managers.Objects.EditManager.InEditMode)
			Managers.Objects.EditManager.ExitEditMode();
		Managers.Objects.EscapeMenu.GetComponent<EscapeMenuScript>().TriggerEscapeMenu();
	}
	
	private void DayStarted() {
		animation.Play("backButtonHide");
	}
	
	private void NightStarted() {
		animation.Play("backButtonShow");
	}
}
