/*
 * Once activated, each F4 press adds essencesToAdd to the player's essences.
 */
using UnityEngine;

public class AddEssencesCheat : AbstractCheat
{
	private void Update()
	{
		if (base.Activated && Input.GetKeyDown(KeyCode.F4))
		{
			Managers.Player.Essences += this.essencesToAdd;
		}
	}

	public int essencesToAdd = 10;
}
