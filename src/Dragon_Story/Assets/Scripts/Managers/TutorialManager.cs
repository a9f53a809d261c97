/*
 * Starts the tutorial by showing its first board one second after StartTutorial, and offers a skip
 * board whose OK button sets Skipped and whose Cancel button only closes it. Skipped raises
 * SkippedChanged on each real change, so listeners hear about a skip once.
 */
using UnityEngine;
using System.Collections;

public class TutorialManager : MonoBehaviour {
	private static TutorialManager instance = null;
	
	public delegate void SkipHandler(bool skipped);
	public event SkipHandler SkippedChanged;
	
	private bool skipped = false;
	
	public GameObject skipTutorialBoard;
	private GameObject skipBoard;
	
	public InfoTutorial initialBoard;
	
	private bool skipShown = false;
	
	/// <summary>
	/// Finds the scene's TutorialManager on the first call and caches it; if there is none, it logs
	/// an error and returns null, and the next call searches again.
	/// </summary>
	public static TutorialManager GetInstance() {
		if(instance == null) {
			instance = FindObjectOfType(typeof(TutorialManager)) as TutorialManager;
			if(instance == null) {
				Debug.LogError("No TutorialManager found!");
			}
		}
		return instance;
	}
	
	public bool Skipped {
		get {
			return skipped;
		}
		set {
			// Assigning the current value does nothing, so SkippedChanged fires only when the
			// value actually flips.
			if(skipped != value) {
				skipped = value;
				if(SkippedChanged != null) {
					SkippedChanged(skipped);
				}
			}
		}
	}
	
	public void StartTutorial() {
		StartCoroutine( StartTutorialCoroutine() );	
	}
	
	private IEnumerator StartTutorialCoroutine() {
		yield return new WaitForSeconds(1);
		initialBoard.Show();
	}
	
	public void ShowSkipTutorial() {
		// skipShown keeps a second board from being created while one is open; OKClicked and
		// CancelClicked clear it after they destroy the board.
		if(!skipShown) {
			Managers.Audio.ShowBoard.Play();	
			
			skipBoard = GameObject.Instantiate(skipTutorialBoard) as GameObject;
			skipBoard.transform.parent = transform;
			skipBoard.transform.localPosition = new Vector3(0, 0, -3);
			
			Transform board = skipBoard.transform.FindChild("SkipTutorialBoard");
			
			GameObject okButton = board.FindChild("OKButton").gameObject;
			GameObject cancelButton = board.FindChild("CancelButton").gameObject;
			okButton.GetComponent<ObjectClickedScript>().ObjectClicked += new ObjectClickedScript.ObjectClickedHandler(OKClicked);
			cancelButton.GetComponent<ObjectClickedScript>().ObjectClicked += new ObjectClickedScript.ObjectClickedHandler(CancelClicked);
			
			okButton.GetComponent<UIButton>().soundOnClick = Managers.Audio.ButtonClick;
			okButton.GetComponent<UIButton>().soundOnOver = Managers.Audio.ButtonHover;
			cancelButton.GetComponent<UIButton>().soundOnClick = Managers.Audio.ButtonClick;
			cancelButton.GetComponent<UIButton>().soundOnOver = Managers.Audio.ButtonHover;	
		}
		skipShown = true;	
	}
	
	private void OKClicked() {
		Destroy(skipBoard);
		Skipped = true;	
		skipShown = false;
	}
	
	private void CancelClicked() {
		Destroy(skipBoard);
		skipShown = false;
	}
}
