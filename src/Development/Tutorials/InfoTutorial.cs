using UnityEngine;

// An info board (this object, inactive until shown). A click on the board or on its OK button closes it and shows the next step.
public class InfoTutorial : LinearTutorial
{
	protected override void ShowMe()
	{
		Managers.Audio.ShowBoard.Play();
		gameObject.SetActiveRecursively(true);
		
		foreach (ObjectClickedScript clickable in GetComponentsInChildren<ObjectClickedScript>())
			clickable.ObjectClicked += MoveNext;
	}
	
	protected override void Finish()
	{
		foreach (ObjectClickedScript clickable in GetComponentsInChildren<ObjectClickedScript>())
			clickable.ObjectClicked -= MoveNext;
		
		gameObject.SetActiveRecursively(false);
	}
}
