using System.Collections.Generic;
using UnityEngine;

public class DragonManager : MonoBehaviour
{
	public delegate void DragonHandler(GameObject dragon);

	private static DragonManager instance = null;

	private IList<GameObject> dragons = new List<GameObject>();

	// whether a dragon of each chapter order reached level 2 and 3, kept in public fields so that the chapter's save keeps them
	public bool[] dragonLvl2Exist = new bool[3];
	public bool[] dragonLvl3Exist = new bool[3];

	public event DragonManager.DragonHandler DragonRegistered;

	public event DragonManager.DragonHandler DragonUnregistered;

	public static DragonManager GetInstance()
	{
		if (instance == null)
		{
			instance = FindObjectOfType(typeof(DragonManager)) as DragonManager;
			if (instance == null)
			{
				Debug.LogError("No DragonManager found!");
			}
		}
		return instance;
	}

	public IList<GameObject> GetAllDragons()
	{
		return this.dragons;
	}

	// the nests in the cave: not one going away, as a nest whose purchase Start Day has just cancelled
	public NestScript[] GetAllNests()
	{
		List<NestScript> nests = new List<NestScript>();
		foreach (NestScript nest in Managers.Objects.Nests.GetComponentsInChildren<NestScript>())
		{
			if (!nest.GetComponent<PositionEditableScript>().Gone)
			{
				nests.Add(nest);
			}
		}
		return nests.ToArray();
	}

	public void RegisterDragon(GameObject dragon)
	{
		if (this.dragons.Contains(dragon))
		{
			return;
		}
		this.dragons.Add(dragon);
		// its FoodHunter hears of food landing and vanishing
		Managers.Food.AddListener(dragon);
		if (this.DragonRegistered != null)
		{
			this.DragonRegistered(dragon);
		}
	}

	public void UnregisterDragon(GameObject dragon)
	{
		Managers.Food.RemoveListener(dragon);
		if (this.dragons.Remove(dragon) && this.DragonUnregistered != null)
		{
			this.DragonUnregistered(dragon);
		}
	}

	public void Restore()
	{
		foreach (DragonCoordinator dragon in Managers.Objects.Nests.GetComponentsInChildren<DragonCoordinator>())
		{
			this.LinkToNest(dragon.gameObject);
			this.RegisterDragon(dragon.gameObject);
		}
		// the nests made their own eggs again: a restored egg that no nest knows is left over
		foreach (EggScript egg in Managers.Objects.Nests.GetComponentsInChildren<EggScript>())
		{
			if (egg.Nest == null)
			{
				Destroy(egg.gameObject);
			}
		}
	}

	// a restored dragon and a nest know each other again: the nearest free nest whose egg makes this kind of dragon
	private void LinkToNest(GameObject dragon)
	{
		SleepScript sleep = dragon.GetComponent<SleepScript>();
		if (sleep.Nest != null)
		{
			return;
		}
		NestScript nest = null;
		float best = float.MaxValue;
		foreach (NestScript candidate in this.GetAllNests())
		{
			float score = Vector3.Distance(dragon.transform.position, candidate.transform.position);
			if (!dragon.name.StartsWith(candidate.eggPrefab.GetComponentInChildren<EggScript>().dragonPrefab.name))
			{
				score += 10000f;
			}
			if (candidate.Dragon == null && score < best)
			{
				nest = candidate;
				best = score;
			}
		}
		if (nest == null)
		{
			return;
		}
		sleep.Nest = nest.gameObject;
		nest.Dragon = dragon;
		if (nest.Egg != null)
		{
			Destroy(nest.Egg.gameObject);
			nest.Egg = null;
		}
	}

	public bool IsDragonLevel2Exist(CHAPTER_DRAGON_ORDER order)
	{
		return this.dragonLvl2Exist[(int)order];
	}

	public bool IsDragonLevel3Exist(CHAPTER_DRAGON_ORDER order)
	{
		return this.dragonLvl3Exist[(int)order];
	}

	public void SetDragonLvl2Exist(CHAPTER_DRAGON_ORDER order, bool exist)
	{
		this.dragonLvl2Exist[(int)order] = exist;
	}

	public void SetDragonLvl3Exist(CHAPTER_DRAGON_ORDER order, bool exist)
	{
		this.dragonLvl3Exist[(int)order] = exist;
	}

	public void DayStarted()
	{
		foreach (NestScript nest in this.GetAllNests())
		{
			nest.MakeNestNonClickable();
			nest.MakeEggClickable();
		}
		foreach (GameObject dragon in this.dragons)
		{
			if (dragon != null)
			{
				dragon.GetComponent<DragonCoordinator>().WakeUp();
			}
		}
	}

	public void NightStarted()
	{
		foreach (NestScript nest in this.GetAllNests())
		{
			nest.MakeNestClickable();
			nest.MakeEggNonClickable();
		}
		foreach (GameObject dragon in this.dragons)
		{
			if (dragon != null)
			{
				dragon.GetComponent<DragonCoordinator>().Sleep();
			}
		}
	}
}
