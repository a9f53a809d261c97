/*
 * Sells gems of one type from the jewelery chest, either a single gem or all of them, crediting
 * Price money for each gem. Afterwards it refreshes the parent gem display if one is set and fires
 * a ManualTrigger if one is present.
 */
using UnityEngine;

public class SellGemScript : MonoBehaviour {
	public enum Type {
		ONE,
		ALL
	}
	public Type type;
	
	private GEM_TYPE gemType = GEM_TYPE.NONE;
	public GEM_TYPE GemType {
		get { return gemType; }
		set { gemType = value; }
	}
	
	private JeweleryGemScript parent;
	public JeweleryGemScript Parent {
		get { return parent; }
		set { parent = value; }
	}
	
	private int price = 10;
	public int Price {
		get { return price; }
		set { price = value; }
	}
	
	public void OnClick() {
		if (type == Type.ONE) {
			SellOne();
		} else {
			SellAll();
		}
		
		// update jewelery gem status if necessary
		if (Parent != null) {
			Parent.UpdateStatus();
		}
		
		// update sell button status
		ManualTrigger trigger = GetComponent<ManualTrigger>();
		if (trigger != null) {
			trigger.SendTriggerOnManually();
		}
	}
	
	private void SellOne() {
		GemScript gem = Managers.Objects.ChestManager.ChestJewelery.GetComponent<Chest>().GetGemOfType(GemType);
		if (gem != null) {
			SellGem(gem);
		}
	}
	
	/// <summary>
	/// Keeps asking until GetGemOfType returns null. Destroy only takes effect at frame end, so in
	/// the meantime the unparenting in SellGem is what detaches each gem from the chest.
	/// </summary>
	private void SellAll() {
		GemScript gem = null;
		while((gem = Managers.Objects.ChestManager.ChestJewelery.GetComponent<Chest>().GetGemOfType(GemType)) != null) {
			SellGem(gem);
		}
	}
	
	private void SellGem(GemScript gem) {
		gem.transform.parent = null;
		Managers.Player.Money += Price;
		if (!Managers.Audio.Cash.isPlaying) {
			Managers.Audio.Cash.Play();
		}
		Destroy(gem.gameObject);		
	}
}
