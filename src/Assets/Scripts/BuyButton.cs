/*
 * Base class for shop buttons. On start it writes the subclass Price into its child text and then
 * runs the OnStart hook. A click first rejects a player who cannot afford Price with a deny sound,
 * a message and a money-panel marker. Otherwise a subclass can veto the purchase through
 * CanBuyWithMoney, an active buying mode is cancelled, or the subclass coroutine TurnBuildingOn
 * starts placing the item.
 */
using UnityEngine;
using System.Collections;

public abstract class BuyButton : MonoBehaviour {
	
	public abstract int Price { get; }
	
	void Start() {
		// set text to Price
		GetComponentInChildren<SpriteText>().Text = "" + Price;
		
		OnStart();
	}
	
	protected virtual void OnStart() {
		
	}
	
	public void OnClick()
	{
		if(Managers.Player.Money < Price)
		{
			Managers.Audio.Deny.Play();
			GameObject infoText = (GameObject) Instantiate(Managers.Prefabs.infoTextBig);
			infoText.GetComponentInChildren<SpriteText>().Text = Languages.Instance.GetLocalizedString("notEnoughMoney");
			Vector3 p = transform.position;
			infoText.transform.position = new Vector3(p.x, p.y + 2, p.z -1);
			GameObject greenMark = (GameObject)Instantiate(Managers.Prefabs.GUIMarker);
			greenMark.transform.parent = Managers.Objects.MoneyTopPanel.transform;
			greenMark.transform.localPosition = new Vector3(1.25f, -0.25f, -1);
			return;
		}
		if(!CanBuyWithMoney())
			ShowCantBuyWithMoneyReason();
		else if(Managers.Objects.BuyingManager.IsBuying)
			Managers.Objects.BuyingManager.CancelBuyingMode();
		else
			StartCoroutine(TurnBuildingOn());
	}
	
	protected abstract IEnumerator TurnBuildingOn();
	
	protected virtual bool CanBuyWithMoney() {
		return true;
	}
	
	protected virtual void ShowCantBuyWithMoneyReason() {
		
	}
}
