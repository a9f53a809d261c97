using UnityEngine;

// A tutorial that runs until it is done; done is kept with the chapter's save (a public field), and a done tutorial does not start again.
public abstract class SavableTutorial : AbstractTutorial
{
	public bool done;
	
	protected bool Done
	{
		get { return done; }
		set { done = value; }
	}
	
	void Start()
	{
		SaveGameManager.instance.CallWhenDoneLoading(LoadingDone);
	}
	
	private void LoadingDone()
	{
		if (!Done)
			Init();
	}
	
	protected abstract void Init();
}
