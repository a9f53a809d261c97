using UnityEngine;

// A GUI panel that moves out of the way (its TransitionScript hides it) while the cave is in
// edit mode and comes back when edit mode ends. While the GUI is frozen (a board is shown,
// GUIManager.DisableNightGUI) it stays where it is and takes its place when unfrozen.
[RequireComponent(typeof(TransitionScript))]
public class EditHidingPanelScript : MonoBehaviour
{
	private bool guiFrozen;
	private bool hiddenForEdit;

	public bool GuiFrozen
	{
		set
		{
			guiFrozen = value;
			if (!guiFrozen)
			{
				Refresh();
			}
		}
	}

	void Start()
	{
		Managers.Objects.EditManager.EditModeEntered += Refresh;
		Managers.Objects.EditManager.EditModeExited += Refresh;
	}

	private void Refresh()
	{
		if (guiFrozen)
		{
			return;
		}
		TransitionScript transition = GetComponent<TransitionScript>();
		bool editing = Managers.Objects.EditManager.InEditMode;
		if (editing && transition.IsShown)
		{
			hiddenForEdit = true;
			transition.Hide();
		}
		else if (!editing && hiddenForEdit)
		{
			hiddenForEdit = false;
			transition.Show();
		}
	}
}
