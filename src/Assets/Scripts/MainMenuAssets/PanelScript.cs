using UnityEngine;

public class PanelScript : MonoBehaviour {
	
	private bool showPanel = true;
	
	// Update is called once per frame
	void Update ()
	{
		if(showPanel)
		{
			gameObject.GetComponent<UIPanelManager>().MoveForward();
			showPanel = false;
		}
	}
}
