using UnityEngine;

// An info board (this object, inactive until shown). A click on the board or on its OK button closes it and shows the next step;
// askToSkip makes its closing offer the skip board.
public class InfoTutorial : LinearTutorial
{
	public bool askToSkip;
	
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
		
		if (askToSkip && !Managers.Objects.TutorialManager.Skipped)
			Managers.Objects.TutorialManager.ShowSkipTutorial();
	}
}
