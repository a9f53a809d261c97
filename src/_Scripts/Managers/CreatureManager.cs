using System.Collections.Generic;
using UnityEngine;

public class CreatureManager : MonoBehaviour
{
	private static CreatureManager instance = null;

	private IList<GameObject> creatures = new List<GameObject>();

	public static CreatureManager GetInstance()
	{
		if (instance == null)
		{
			instance = FindObjectOfType(typeof(CreatureManager)) as CreatureManager;
			if (instance == null)
			{
				Debug.LogError("No CreatureManager found!");
			}
		}
		return instance;
	}

	public CreatureNest[] GetAllNests()
	{
		return Managers.Objects.CreatureNests.GetComponentsInChildren<CreatureNest>();
	}

	public void RegisterCreature(GameObject creature)
	{
		if (this.creatures.Contains(creature))
		{
			return;
		}
		this.creatures.Add(creature);
		// a creature born at night goes to sleep with the others
		if (Managers.Objects.CaveGameManager.IsNight)
		{
			creature.GetComponent<AbstractCreatureCoordinator>().Sleep();
		}
	}

	public void UnregisterCreature(GameObject creature)
	{
		this.creatures.Remove(creature);
	}

	// a free gnome is one that is not removing debris, by day (at night the gnomes sleep)
	public GnomeCoordinator GetNonEngagedGnome()
	{
		if (Managers.Objects.CaveGameManager.IsNight)
		{
			return null;
		}
		foreach (GameObject creature in this.creatures)
		{
			if (creature == null)
			{
				continue;
			}
			GnomeCoordinator gnome = creature.GetComponent<GnomeCoordinator>();
			if (gnome != null && !gnome.GetComponent<GnomeWorkingScript>().Engaged)
			{
				return gnome;
			}
		}
		return null;
	}

	// debris can be clicked only while a free gnome can take it; edit mode handles the debris itself
	public void CheckGnomes()
	{
		if (Managers.Objects.EditManager.InEditMode)
		{
			return;
		}
		if (this.GetNonEngagedGnome() != null)
		{
			Debris.MakeAllDebrisesClickable();
		}
		else
		{
			Debris.MakeAllDebrisesNonClickable();
		}
	}

	public void DayStarted()
	{
		foreach (CreatureNest nest in this.GetAllNests())
		{
			nest.MakeNestNonClickable();
		}
		foreach (GameObject creature in this.creatures)
		{
			if (creature != null)
			{
				creature.GetComponent<AbstractCreatureCoordinator>().WakeUp();
			}
		}
		this.CheckGnomes();
	}

	public void NightStarted()
	{
		foreach (CreatureNest nest in this.GetAllNests())
		{
			nest.MakeNestClickable();
		}
		foreach (GameObject creature in this.creatures)
		{
			if (creature != null)
			{
				creature.GetComponent<AbstractCreatureCoordinator>().Sleep();
			}
		}
		this.CheckGnomes();
	}
}
