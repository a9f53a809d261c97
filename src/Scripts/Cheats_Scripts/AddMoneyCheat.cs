/*
 * Once activated, each F2 press adds moneyToAdd to the player's money.
 */
using UnityEngine;

public class AddMoneyCheat : AbstractCheat
{
	private void Update()
	{
		if (base.Activated && Input.GetKeyDown(KeyCode.F2))
		{
			Managers.Player.Money += this.moneyToAdd;
		}
	}

	public int moneyToAdd = 100;
}
