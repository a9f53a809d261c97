/*
 * While activated, F1 sets the player's unlock flags: unlockTabs turns on the three dragons and
 * six other Enabled flags, and unlockShop turns on the shop. Flags are only set, never cleared.
 */
using UnityEngine;

public class EnableAllCheat : AbstractCheat
{
	private void Update()
	{
		if (base.Activated && Input.GetKeyDown(KeyCode.F1))
		{
			if (this.unlockTabs)
			{
				Managers.Player.Dragon1Enabled = true;
				Managers.Player.Dragon2Enabled = true;
				Managers.Player.Dragon3Enabled = true;
				Managers.Player.FoodRackEnabled = true;
				Managers.Player.ChestEnabled = true;
				Managers.Player.ChefEnabled = true;
				Managers.Player.TrollEnabled = true;
				Managers.Player.GremlinEnabled = true;
				Managers.Player.GnomeEnabled = true;
			}
			if (this.unlockShop)
			{
				Managers.Player.ShopEnabled = true;
			}
		}
	}

	public bool unlockTabs = true;

	public bool unlockShop = true;
}
