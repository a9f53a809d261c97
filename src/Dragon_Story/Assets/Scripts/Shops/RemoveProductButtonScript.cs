/*
 * On click, sends RemoveProductButtonClicked up to this object and its ancestors for a handler.
 */
using UnityEngine;

public class RemoveProductButtonScript : MonoBehaviour {

	void OnClick() {
		SendMessageUpwards("RemoveProductButtonClicked");	
	}
}
