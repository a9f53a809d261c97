/*
 * Shop panel showing upgrade offers and the player's essence count. Start subscribes Refresh to
 * every upgrade event and RefreshEssences to essence changes, then refreshes once. Each upgrade
 * line offers the next tier: tier 2 until it is bought, then tier 3, then nothing. hideGremlin
 * hides the gremlin line regardless of upgrades. Show and Hide run the transition and raise
 * ShopStatusEvent with true or false.
 */
using UnityEngine;

[RequireComponent(typeof(TransitionScript))]
public class Shop : MonoBehaviour {

	/// <summary>
	/// Raised after Show or Hide with whether the shop is now shown; the null check covers the case
	/// of no listeners.
	/// </summary>
	public delegate void ShopStatusChanged(bool shown);
	public event ShopStatusChanged ShopStatusEvent;

	private TransitionScript transition;
	
	public SpriteText essenceLabel;
	
	public GameObject chef2;
	public GameObject chef3;
	
	public GameObject chest2;
	public GameObject chest3;
	
	public GameObject food2;
	public GameObject food3;
	
	public GameObject gnome2;
	public GameObject gnome3;
	
	public GameObject gremlin2;
	public GameObject gremlin3;
	
	public GameObject troll2;
	public GameObject troll3;
	
	public bool hideGremlin = false;
	
	/// <summary>
	/// Fetched in Awake rather than Start so Show and Hide work even if they are called before
	/// Start.
	/// </summary>
	void Awake() {
		transition = GetComponent<TransitionScript>();		
	}
	
	void Start () {
		Managers.Player.Chef2Upgraded += Refresh;
		Managers.Player.Chef3Upgraded += Refresh;
		Managers.Player.Chest2Upgraded += Refresh;
		Managers.Player.Chest3Upgraded += Refresh;
		Managers.Player.Food2Upgraded += Refresh;
		Managers.Player.Food3Upgraded += Refresh;
		Managers.Player.Gnome2Upgraded += Refresh;
		Managers.Player.Gnome3Upgraded += Refresh;
		Managers.Player.Gremlin2Upgraded += Refresh;
		Managers.Player.Gremlin3Upgraded += Refresh;
		Managers.Player.Troll2Upgraded += Refresh;
		Managers.Player.Troll3Upgraded += Refresh;
		
		Managers.Player.EssencesChanged += RefreshEssences;
		
		Refresh();
	}
	
	public void Show() {		
		transition.Show();
		if (ShopStatusEvent != null) ShopStatusEvent(true);
	}
	
	public void Hide() {		
		transition.Hide();
		if (ShopStatusEvent != null) ShopStatusEvent(false);
	}
	
	/// <summary>
	/// Only newValue is used, which lets Refresh pass 0 as a placeholder old value.
	/// </summary>
	private void RefreshEssences(int oldValue, int newValue) {
		essenceLabel.Text = "" + newValue;
	}

	/// <summary>
	/// Re-derives the essence label and all six offer groups from the player's current state. Each
	/// step only sets text or visibility, so repeated calls give the same result.
	/// </summary>
	public void Refresh() {
		RefreshEssences(0, Managers.Player.Essences);
		RefreshChef();
		RefreshChest();
		RefreshFood();
		RefreshGnome();
		RefreshGremlin();
		RefreshTroll();
	}
		
	/// <summary>
	/// Example: with Chef2Upgrade true and Chef3Upgrade false, chef2 is hidden and chef3 shown;
	/// with Chef3Upgrade true, both are hidden whatever Chef2Upgrade is.
	/// </summary>
	private void RefreshChef() {
		if (Managers.Player.Chef3Upgrade) {
			chef2.SetActiveRecursively(false);
			chef3.SetActiveRecursively(false);
		} else if (Managers.Player.Chef2Upgrade) {
			chef2.SetActiveRecursively(false);
			chef3.SetActiveRecursively(true);
		} else {
			chef2.SetActiveRecursively(true);
			chef3.SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// Same tier rule as RefreshChef, applied to the chest offers.
	/// </summary>
	private void RefreshChest() {
		if (Managers.Player.Chest3Upgrade) {
			chest2.SetActiveRecursively(false);
			chest3.SetActiveRecursively(false);
		} else if (Managers.Player.Chest2Upgrade) {
			chest2.SetActiveRecursively(false);
			chest3.SetActiveRecursively(true);
		} else {
			chest2.SetActiveRecursively(true);
			chest3.SetActiveRecursively(false);
		}
	}
	
	private void RefreshFood() {
		if (Managers.Player.Food3Upgrade) {
			food2.SetActiveRecursively(false);
			food3.SetActiveRecursively(false);
		} else if (Managers.Player.Food2Upgrade) {
			food2.SetActiveRecursively(false);
			food3.SetActiveRecursively(true);
		} else {
			food2.SetActiveRecursively(true);
			food3.SetActiveRecursively(false);
		}
	}
	
	private void RefreshGnome() {
		if (Managers.Player.Gnome3Upgrade) {
			gnome2.SetActiveRecursively(false);
			gnome3.SetActiveRecursively(false);
		} else if (Managers.Player.Gnome2Upgrade) {
			gnome2.SetActiveRecursively(false);
			gnome3.SetActiveRecursively(true);
		} else {
			gnome2.SetActiveRecursively(true);
			gnome3.SetActiveRecursively(false);			
		}
	}
	
	/// <summary>
	/// hideGremlin is checked first, so it hides both gremlin offers even when neither tier is
	/// bought.
	/// </summary>
	private void RefreshGremlin() {
		if (hideGremlin) {
			gremlin2.SetActiveRecursively(false);
			gremlin3.SetActiveRecursively(false);
		} else if (Managers.Player.Gremlin3Upgrade) {
			gremlin2.SetActiveRecursively(false);
			gremlin3.SetActiveRecursively(false);
		} else if (Managers.Player.Gremlin2Upgrade) {
			gremlin2.SetActiveRecursively(false);
			gremlin3.SetActiveRecursively(true);
		} else {
			gremlin2.SetActiveRecursively(true);
			gremlin3.SetActiveRecursively(false);
		}
	}
	
	private void RefreshTroll() {
		if (Managers.Player.Troll3Upgrade) {
			troll2.SetActiveRecursively(false);
			troll3.SetActiveRecursively(false);
		} else if (Managers.Player.Troll2Upgrade) {
			troll2.SetActiveRecursively(false);
			troll3.SetActiveRecursively(true);
		} else {
			troll2.SetActiveRecursively(true);
			troll3.SetActiveRecursively(false);
		}
	}
}
