using UnityEngine;

// A step of the tutorial's chain: Show shows it (once, unless the tutorial is skipped), MoveNext finishes it and shows the next step.
public abstract class LinearTutorial : AbstractTutorial
{
	public LinearTutorial next;
	
	private bool shown;
	private bool finished;
	
	public void Show()
	{
		if (shown || finished || Managers.Objects.TutorialManager.Skipped)
			return;
		
		shown = true;
		Managers.Objects.TutorialManager.SkippedChanged += SkippedChanged;
		ShowMe();
	}
	
	public void MoveNext()
	{
		if (!shown)
			return;
		
		End();
		
		if (next != null)
			next.Show();
	}
	
	private void SkippedChanged(bool skipped)
	{
		if (skipped && shown)
			End();
	}
	
	private void End()
	{
		shown = false;
		finished = true;
		Managers.Objects.TutorialManager.SkippedChanged -= SkippedChanged;
		Finish();
	}
	
	protected abstract void ShowMe();
	
	protected abstract void Finish();
}
