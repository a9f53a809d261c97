/*
 * Click handler that toggles the escape menu, opening or closing it.
 */
using UnityEngine;
public class backScript : MonoBehaviour 
{
	public void OnClick()
	{
		Managers.Objects.EscapeMenu.GetComponent<EscapeMenuScript>().TriggerEscapeMenu();
	}
}
