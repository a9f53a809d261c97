/*
 * Shows cave population against its cap, for example "3/10". It refreshes once in Start and again
 * on every population or cap change.
 */
using UnityEngine;

public class PopulationLabelScript : MonoBehaviour {

	void Start () {
		Managers.Player.PopulationChanged += PopulationChanged;
		Managers.Player.PopulationCapChanged += PopulationChanged;
		PopulationChanged();
	}
	
	void PopulationChanged() {
		ShowPopulation(Managers.Player.CavePopulation, Managers.Player.CavePopulationCap);
	}
	
	void ShowPopulation(int population, int cap) {
		GetComponent<SpriteText>().Text = population + "/" + cap;
	}
}
