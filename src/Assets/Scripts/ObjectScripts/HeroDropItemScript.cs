/*
 * Clicking a hero drop destroys its parent object, pays a random amount of money and shows it as
 * floating text.
 */
using UnityEngine;

public class HeroDropItemScript : MonoBehaviour {
	public int moneyMin = 1;
	public int moneyMax = 2;
		
	void OnMouseDown() {
		Instantiate(Managers.Prefabs.evaporateParticles, transform.position, Quaternion.identity);
		Destroy(gameObject.transform.parent.gameObject);
		
		// Integer Random.Range excludes its upper bound, so the +1 makes moneyMax reachable; the
		// defaults give 1 or 2.
		int moneyReward = Random.Range(moneyMin, moneyMax + 1);
		Managers.Player.Money += moneyReward;
		
		GameObject text = (GameObject)Instantiate(Managers.Prefabs.infoTextBig, transform.position, Quaternion.identity);
		text.GetComponentInChildren<SpriteText>().Text = "+" + moneyReward + "$";
		
		Managers.Audio.Cash.Play();
	}
}
