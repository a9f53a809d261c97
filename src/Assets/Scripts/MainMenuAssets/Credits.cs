/*
 * Toggles a credits view: Start hides it, ShowCredits shows it with a board sound, and the back
 * button hides it again.
 */
using UnityEngine;

public class Credits : MonoBehaviour
{
	public GameObject view;
	
	// Use this for initialization
	void Start ()
	{
		HideCredits();
	}
	
	public void ShowCredits()
	{
		view.SetActiveRecursively(true);
        AudioMMManager.GetInstance().showBoard.Play();
	}
	
	private void HideCredits()
	{
		view.SetActiveRecursively(false);
	}
	
	public void BackButtonClicked()
	{
		HideCredits();
	}
}
