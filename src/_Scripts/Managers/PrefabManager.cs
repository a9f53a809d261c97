/*
 * Holds prefab and particle-effect references for other code to instantiate from. Nearly all of
 * them are public fields that no code here assigns; foodPrefab is the only member with logic.
 */
using UnityEngine;

public class PrefabManager : MonoBehaviour
{
	public GameObject gem1Prefab;
	public GameObject gem2Prefab;
	public GameObject gem3Prefab;
	public GameObject thiefPrefab;
	public GameObject magePrefab;
	public GameObject knightPrefab;

	public GameObject foodPrefab {
		get {
			// Falls back to foodPrefabLvl1 until another prefab is assigned. Assigning null makes
			// the next read fall back to level 1 again.
			if (food == null) {
				food = foodPrefabLvl1;
			}
			return food;
		}
		set {
			food = value;
		}
	}

	GameObject food;

	public GameObject foodPrefabLvl1;
	public GameObject foodPrefabLvl2;
	public GameObject foodPrefabLvl3;

	public GameObject bonePrefab;
	public GameObject foodIconPrefab;
	public GameObject zzzIconPrefab;
	public GameObject sickIconPrefab;

	public GameObject[] productPrefabs;

	public GameObject sellItemParticles;
	public GameObject moneyParticles;
	public GameObject gemParticles;
	public GameObject foodParticles;
	public GameObject healParticles;
	public GameObject evaporateParticles;
	public GameObject magicJewelParticles;
	public GameObject debrisRemovedParticles;
    public GameObject impWorkingParticles;

	public GameObject nest1Prefab;
	public GameObject chestPrefab;
	public GameObject foodRackPrefab;
	public GameObject chefPrefab;
	public GameObject fillRackButtonPrefab;
	public GameObject chestProgressPrefab;
	public GameObject infoTextBig;
    public GameObject infoTextSmall;

	public GameObject dragonLevelUpPrefab;

    public GameObject GUIMarker;
	public GameObject gemPutInPartices;
	public GameObject reallySellBoard;
}
