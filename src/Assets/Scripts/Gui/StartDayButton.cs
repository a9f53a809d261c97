/*
 * Starts the day on click unless food looks low. In that case it shows a warning board whose OK
 * starts the day anyway and whose Cancel only closes it.
 */
using UnityEngine;

public class StartDayButton : MonoBehaviour {

	public GameObject lowFoodWarning;
	private GameObject warning;
	
	public int lowLevelMin = 4;
	public int lowLevelPerDragon = 1;
	
	public void OnClick() {
		int overallFoodCount = Managers.Food.GetOverallFoodCount();
		// Warns when food is at most lowLevelMin, or at most lowLevelPerDragon per dragon. With
		// the defaults, 5 food and 6 dragons gives a warning, while 5 food and 3 dragons starts
		// the day.
		if (overallFoodCount <= lowLevelMin || overallFoodCount <= (lowLevelPerDragon * Managers.Objects.DragonManager.GetAllDragons().Count)) {
			ShowWarning();
		} else {
			Managers.Objects.CaveGameManager.StartDay();
		}
	}
	
	private void ShowWarning() {
		// Each warning click creates a new board, and the field keeps only the latest one.
		warning = (GameObject)Instantiate(lowFoodWarning);
		warning.transform.parent = transform.parent;
		warning.transform.position = Vector3.zero;
		
		Transform board = warning.transform.FindChild("board");
		GameObject okButton = board.FindChild("OKButton").gameObject;
		GameObject cancelButton = board.FindChild("CancelButton").gameObject;
		
		okButton.GetComponent<ObjectClickedScript>().ObjectClicked += OKClicked;
		cancelButton.GetComponent<ObjectClickedScript>().ObjectClicked += CancelClicked;
		
		okButton.GetComponent<UIButton>().soundOnClick = Managers.Audio.ButtonClick;
		okButton.GetComponent<UIButton>().soundOnOver = Managers.Audio.ButtonHover;
		cancelButton.GetComponent<UIButton>().soundOnClick = Managers.Audio.ButtonClick;
		cancelButton.GetComponent<UIButton>().soundOnOver = Managers.Audio.ButtonHover;
	}
	
	private void OKClicked() {
		Destroy(warning);
		Managers.Objects.CaveGameManager.StartDay();
	}
	
	private void CancelClicked() {
		Destroy(warning);
	}
}
