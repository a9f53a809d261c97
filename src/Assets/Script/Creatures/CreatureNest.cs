/*
 * Owns one creature slot in the cave. Start files the nest under the shared nest container and,
 * unless a creature was assigned beforehand, spawns one from the prefab, parks it on the child
 * "NestPoint" and registers it with the creature manager. The box collider switches between its
 * saved size and a tiny cube to turn clicking on and off. The sold and buy-cancelled handlers
 * unregister the creature, call its BeingSold and detach the nest; only selling also lowers the
 * cave population.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class CreatureNest : MonoBehaviour
{
	private GameObject creature;
	private Transform nestPoint;
	/// <summary>
	/// Captured in Start; MakeNestClickable restores from it, so calling that before Start would
	/// shrink the collider to zero size.
	/// </summary>
	private Vector3 nestColliderSize;

	public GameObject creaturePrefab;
	
	public GameObject Creature
	{
		get { return creature; }
		set { creature = value; }
	}

	public Transform NestPoint
	{
		get { return nestPoint; }
	}

	void Awake()
	{
		nestPoint = transform.FindChild("NestPoint");
	}

	void Start()
	{
		transform.parent = Managers.Objects.CreatureNests.transform;

		nestColliderSize = GetComponent<BoxCollider>().size;

		// Setting Creature through the property before Start skips spawning a new one.
		if (Creature == null)
		{
			// create creature by default
			CreateCreature();
		}
	}

	private void CreateCreature()
	{
		creature = (GameObject)Instantiate(creaturePrefab);
		// Gives the creature a path back here, which CreatureWalkingScript.WalkToNest uses to find
		// NestPoint.
		Creature.GetComponent<CreatureSleepingScript>().Nest = this;
		Creature.transform.parent = NestPoint;
		Creature.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

		Managers.Objects.CreatureManager.RegisterCreature(Creature);
	}

	public void MakeNestClickable()
	{
		GetComponent<BoxCollider>().size = nestColliderSize;
	}

	public void MakeNestNonClickable()
	{
		GetComponent<BoxCollider>().size = new Vector3(0.1f, 0.1f, 0.1f);
	}

	private void ItemBought()
	{
		Managers.Player.TriggerPopulationChanged();
		Managers.Objects.CreatureManager.CheckGnomes();
	}

	private void ItemSold()
	{
		if (Creature != null)
		{
			Managers.Objects.CreatureManager.UnregisterCreature(Creature);
			Creature.GetComponent<AbstractCreatureCoordinator>().BeingSold();
		}

		transform.parent = null;

		Managers.Player.EditCavePopulation--;
		Managers.Player.TriggerPopulationChanged();
		Managers.Objects.CreatureManager.CheckGnomes();
	}

	private void ItemBuyingCancelled()
	{
		if (Creature != null)
		{
			Managers.Objects.CreatureManager.UnregisterCreature(Creature);
			Creature.GetComponent<AbstractCreatureCoordinator>().BeingSold();
		}

		transform.parent = null;
	}
}
