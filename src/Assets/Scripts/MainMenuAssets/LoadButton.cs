/*
 * On click, loads slot 0 of the active profile, or only logs when no profiles exist.
 */
using UnityEngine;

public class LoadButton : MonoBehaviour
{
	public void OnClick()
  	{
		if(SaveGameMaster.GetProfileCount()>0)
		{
			Debug.Log("Loading "+SaveGameMaster.GetActiveProfile());
			SaveGameMaster.instance.Load(SaveGameMaster.GetActiveProfile(), 0);
		}
		else
		{
			Debug.Log("No profiles");
		}
  	}
}
