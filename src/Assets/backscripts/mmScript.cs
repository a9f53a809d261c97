/*
 * On click toggles the escape menu, then loads the MainMenu scene after 0.6 seconds.
 */
using UnityEngine;
using System.Collections;

public class mmScript : MonoBehaviour 
{
	public void OnClick()
	{
		Managers.Objects.EscapeMenu.GetComponent<EscapeMenuScript>().TriggerEscapeMenu();
		StartCoroutine(LoadMM());
	}

	private IEnumerator LoadMM() {
		yield return new WaitForSeconds(0.6f);
		Application.LoadLevel("MainMenu");
	}
}
