using UnityEngine;

public class Credits : MonoBehaviour
{
	public GameObject view;
	
	// Use this for initialization
	void Start ()
	{
		HideOptions();
	}
	
	public void ShowCredits()
	{
		view.SetActiveRecursively(true);
        AudioMMManager.GetInstance().showBoard.Play();
	}
	
	private void HideOptions()
	{
		view.SetActiveRecursively(false);
	}
	
	public void BackButtonClicked()
	{
		HideOptions();
	}
}
