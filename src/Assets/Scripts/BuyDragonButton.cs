/*
 * Shop button for a dragon nest tied to a chapter dragon order, and enabled only if the player has
 * that dragon. Buying is refused while the cave population is maxed, which shows a message and a
 * marker at another spot on the money panel. Otherwise a nest is spawned from the assigned prefab,
 * priced, and passed to buying mode one frame later.
 */
using UnityEngine;
using System.Collections;

public class BuyDragonButton : BuyButton {

	public GameObject nestPrefab;

	public CHAPTER_DRAGON_ORDER dragonOrder;

	public int price;

	public override int Price {
		get {
			return price;
		}
	}
	
	protected override void OnStart() {
		gameObject.GetComponent<UIButton>().controlIsEnabled = Managers.Player.IsDragonEnabled(dragonOrder);
	}

	protected override IEnumerator TurnBuildingOn ()
	{
		Managers.Objects.EditManager.ExitEditMode();
		GameObject newNest = (GameObject) Instantiate(nestPrefab);
		// The nest has no parent, so this local position is also its world position.
		newNest.transform.localPosition = new Vector3(999f, 999f, 0);
		
		BuyableItem buyable = newNest.GetComponent<BuyableItem>();
		buyable.Price = Price;

		yield return 0;
		
		Managers.Objects.BuyingManager.EnterBuyingMode(buyable);
	}

	protected override bool CanBuyWithMoney ()
	{
		return !Managers.Player.CavePopulationMaxed;
	}

	protected override void ShowCantBuyWithMoneyReason ()
	{
		GameObject infoText = (GameObject) Instantiate(Managers.Prefabs.infoTextBig);
		infoText.GetComponentInChildren<SpriteText>().Text = "expand you cave";
		Vector3 p = transform.position;
		infoText.transform.position = new Vector3(p.x, p.y + 2, p.z -1);
		GameObject greenMark = (GameObject)Instantiate(Managers.Prefabs.GUIMarker);
		greenMark.transform.parent = Managers.Objects.MoneyTopPanel.transform;
		// x of -2 puts this marker left of where the not-enough-money marker sits (1.25).
		greenMark.transform.localPosition = new Vector3(-2f, -0.25f, -1);
	}
}
