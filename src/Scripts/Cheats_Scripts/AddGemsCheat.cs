/*
 * While the cheat is activated, pressing F3 spawns gem prefabs into cave chests. Each enabled
 * chapter flag adds its nine assigned prefabs, one AddGem call each, and chest progress displays
 * are refreshed once after all of them. Each gem goes into whichever chest ChestManager reports as
 * not full at that moment, is placed at a random spot in the chest's Area, and becomes the chest's
 * child.
 */
using System;
using UnityEngine;

public class AddGemsCheat : AbstractCheat
{
	private void Update()
	{
		if (base.Activated && Input.GetKeyDown(KeyCode.F3))
		{
			// The flags are independent, so several chapters can be added in one key press; with
			// all four set, 36 gems are requested.
			if (this.chapter1)
			{
				this.AddGem(this.gem1A);
				this.AddGem(this.gem1B);
				this.AddGem(this.gem1C);
				this.AddGem(this.gem2A);
				this.AddGem(this.gem2B);
				this.AddGem(this.gem2C);
				this.AddGem(this.gem3A);
				this.AddGem(this.gem3B);
				this.AddGem(this.gem3C);
			}
			if (this.chapter2)
			{
				this.AddGem(this.gem4A);
				this.AddGem(this.gem4B);
				this.AddGem(this.gem4C);
				this.AddGem(this.gem5A);
				this.AddGem(this.gem5B);
				this.AddGem(this.gem5C);
				this.AddGem(this.gem6A);
				this.AddGem(this.gem6B);
				this.AddGem(this.gem6C);
			}
			if (this.chapter3)
			{
				this.AddGem(this.gem7A);
				this.AddGem(this.gem7B);
				this.AddGem(this.gem7C);
				this.AddGem(this.gem8A);
				this.AddGem(this.gem8B);
				this.AddGem(this.gem8C);
				this.AddGem(this.gem9A);
				this.AddGem(this.gem9B);
				this.AddGem(this.gem9C);
			}
			if (this.chapter4)
			{
				this.AddGem(this.gem10A);
				this.AddGem(this.gem10B);
				this.AddGem(this.gem10C);
				this.AddGem(this.gem11A);
				this.AddGem(this.gem11B);
				this.AddGem(this.gem11C);
				this.AddGem(this.gem12A);
				this.AddGem(this.gem12B);
				this.AddGem(this.gem12C);
			}
			// Runs after every gem is placed, so the refresh sees the whole batch.
			ChestProgressScript.RefreshAllChestProgresses();
		}
	}

	private void AddGem(GameObject gemPrefab)
	{
		// The chest is asked for again for every gem; when no chest is left, the gem is skipped
		// without notice.
		GameObject notFullCaveChest = Managers.Objects.ChestManager.GetNotFullCaveChest();
		if (notFullCaveChest != null)
		{
			GameObject gem = (GameObject)UnityEngine.Object.Instantiate(gemPrefab);
			gem.transform.position = notFullCaveChest.GetComponent<Area>().GetRandomPositionFromArea();
			// Pickup is disabled on the new gem, GemScript.DisableAnimation is given 1 second, and
			// the gemScaleDown clip plays.
			gem.GetComponent<GemPickUp>().enabled = false;
			gem.GetComponent<GemScript>().DisableAnimation(1f);
			gem.animation.Play("gemScaleDown");
			// The chest decides whether this gem is shown, and the check runs before the gem is
			// parented to it; a gem that isn't shown gets DisableRenderer(0).
			if (!notFullCaveChest.GetComponent<Chest>().ShouldBeNextGemDisplayed())
			{
				gem.GetComponent<GemScript>().DisableRenderer(0f);
			}
			gem.transform.parent = notFullCaveChest.transform;
		}
	}

	public GameObject gem1A;

	public GameObject gem1B;

	public GameObject gem1C;

	public GameObject gem2A;

	public GameObject gem2B;

	public GameObject gem2C;

	public GameObject gem3A;

	public GameObject gem3B;

	public GameObject gem3C;

	public GameObject gem4A;

	public GameObject gem4B;

	public GameObject gem4C;

	public GameObject gem5A;

	public GameObject gem5B;

	public GameObject gem5C;

	public GameObject gem6A;

	public GameObject gem6B;

	public GameObject gem6C;

	public GameObject gem7A;

	public GameObject gem7B;

	public GameObject gem7C;

	public GameObject gem8A;

	public GameObject gem8B;

	public GameObject gem8C;

	public GameObject gem9A;

	public GameObject gem9B;

	public GameObject gem9C;

	public GameObject gem10A;

	public GameObject gem10B;

	public GameObject gem10C;

	public GameObject gem11A;

	public GameObject gem11B;

	public GameObject gem11C;

	public GameObject gem12A;

	public GameObject gem12B;

	public GameObject gem12C;

	public bool chapter1 = true;

	public bool chapter2;

	public bool chapter3;

	public bool chapter4;
}
