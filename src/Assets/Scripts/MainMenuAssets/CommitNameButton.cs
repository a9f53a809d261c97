/*
 * Button handler that commits the assigned name text field when clicked.
 */
using UnityEngine;

public class CommitNameButton : MonoBehaviour {
	public UITextField nameTextField;
	
	public void OnClick()
  	{
		nameTextField.Commit();
  	}
}
