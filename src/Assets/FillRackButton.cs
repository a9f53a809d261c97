/*
 * Buys food for one rack on click. The rack quotes a fill price, that amount is taken from the
 * player's money, turned into whole food units and added to the rack. A positive price plays a
 * cash sound, shows cost and food texts, and retires the button once the rack is full. A zero
 * price shows either an already-full message or a not-enough-money message with a marker on the
 * money panel.
 */
using UnityEngine;
using System.Collections;

public class FillRackButton : MonoBehaviour {
	
	public FoodRack rackToFill;

	public void OnClick() {
		int price = rackToFill.GetPriceToFill();
		// This is read before money is deducted, so when the price is zero it tells a full rack,
		// where the player could afford one food, apart from a player who cannot afford even one.
		bool enoughMoney = Managers.Player.Money >= Managers.Food.FoodPrice;
		Managers.Player.Money -= price;

		// Integer division: a price of 30 with a food price of 10 gives 3 foods.
		int foods = price / Managers.Food.FoodPrice;
		rackToFill.AddFoods(foods);
		
		if(price > 0) {
			Managers.Audio.Cash.Play();
			ShowBuyInfo(price, foods);
			if(rackToFill.IsFull()) {
				animation.Play("bubbleDown");
				// The destroy is delayed by the bubble-down clip length plus 0.4 s so the
				// animation can finish first.
				GameObject.Destroy(gameObject, animation["bubbleDown"].length + 0.4f);
			}
		} else {
			if(enoughMoney)
				MakeInfoText(Languages.Instance.GetLocalizedString("alreadyFull"));
			else
			{
				Managers.Audio.Deny.Play();
				MakeInfoText(Languages.Instance.GetLocalizedString("notEnoughMoney"));
				GameObject greenMark = (GameObject)Instantiate(Managers.Prefabs.GUIMarker);
				greenMark.transform.parent = Managers.Objects.MoneyTopPanel.transform;
				greenMark.transform.localPosition = new Vector3(1.25f, -0.25f, -1);
			}
		}
	}
	
	private void MakeInfoText(string text) {
		GameObject newObject = (GameObject)Instantiate(Managers.Prefabs.infoTextBig);
		newObject.transform.position = transform.position + new Vector3(0, 1, 0);
		SpriteText theText = newObject.GetComponentInChildren<SpriteText>();
		theText.Text = text;
		theText.renderer.material.color = Color.white;
	}
	
	private void ShowBuyInfo(int price, int foods) {
		StartCoroutine(ShowBuyInfoCoroutine(price, foods));
	}

	/// <summary>
	/// The cost text appears first and the food gain 0.4 seconds later, so the two texts do not
	/// spawn together.
	/// </summary>
	private IEnumerator ShowBuyInfoCoroutine(int price, int foods) {
		MakeInfoText("-$" + price);
		
		yield return new WaitForSeconds(.4f);
		
		MakeInfoText(Languages.Instance.GetLocalizedString("food") + " +" + foods);
	}

}
