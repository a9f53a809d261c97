/*
 * Loads the scene named by sceneName when the on trigger arrives.
 */
using UnityEngine;

public class LoadSceneAction : AbstractAction
{
	public string sceneName;

	protected override void DoTriggerOn ()
	{
		Application.LoadLevel (sceneName);
	}
	
	protected override void DoTriggerOff ()
	{
	}
}
