/*
 * Keeps a SpriteText showing the player's money: it is set once in Start and rewritten on every
 * MoneyChanged event.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteText))]
public class MoneyLabelScript : MonoBehaviour {

	void Start () {
		Managers.Player.MoneyChanged += MoneyChanged;
		gameObject.GetComponent<SpriteText>().Text = "" + Managers.Player.Money;
	}
	
	void MoneyChanged(int oldValue, int newValue) {
		gameObject.GetComponent<SpriteText>().Text = "" + newValue;
	}
}
