/*
 * Counts clicks on the egg and cracks it once, on the click that brings clicksToCrack to zero. A
 * crack raises EggCracked, disables the cursor and sound actions and plays the hatch animation. A
 * preview egg then reveals its own dragon object; any other egg may spawn a dragon into Nest,
 * clears the nest's Egg slot and destroys itself. MakeClickable and MakeNonClickable switch
 * clickability by resizing the box collider.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class EggScript : MonoBehaviour
{
	public delegate void EggCrackedHandler(EggScript egg);

	private bool cracked;

	public Animation animPokeEgg;

	public Animation animHatch;

	public int clicksToCrack = 5;

	public float animHatchSpeed = 2f;

	public float animPokeSpeed = 1.5f;

	public float emptyProbability = 0.1f;

	public GameObject dragonPrefab;

	public bool preview;

	private ChangeCursorAction changeCursorAction;

	private PlaySoundAction playSoundAction;

	private NestScript nest;

	public NestScript Nest
	{
		get
		{
			return this.nest;
		}
		set
		{
			this.nest = value;
		}
	}

	public event EggScript.EggCrackedHandler EggCracked;

	private void Start()
	{
		if (this.preview)
		{
			this.dragonPrefab.SetActiveRecursively(false);
		}
		this.changeCursorAction = base.GetComponent<ChangeCursorAction>();
		this.playSoundAction = base.GetComponent<PlaySoundAction>();
	}

	private void OnMouseDown()
	{
		if (this.cracked)
		{
			return;
		}
		this.clicksToCrack--;
		// Only an exact hit of zero cracks. With the default 5, the fifth click cracks, and the
		// cracked flag makes later clicks return early. A starting value of 0 or less goes
		// negative and never cracks.
		if (this.clicksToCrack == 0)
		{
			this.cracked = true;
			this.Crack();
		}
		else
		{
			this.animPokeEgg["PokeEgg"].speed = this.animPokeSpeed;
			this.animPokeEgg.Play("PokeEgg");
		}
	}

	private void Crack()
	{
		if (this.EggCracked != null)
		{
			this.EggCracked(this);
		}
		// Both actions must be present for either one to be deactivated.
		if (this.changeCursorAction != null && this.playSoundAction != null)
		{
			this.changeCursorAction.deactivated = true;
			this.playSoundAction.deactivated = true;
		}
		CursorManager.Instance.ShowDefaultCursor();
		this.animHatch["hatch"].speed = this.animHatchSpeed;
		this.animHatch.Play("hatch");
		if (this.preview)
		{
			this.dragonPrefab.SetActiveRecursively(true);
		}
		else
		{
			// Random.value lies in [0,1], so with emptyProbability 0.1 about nine cracks in ten
			// spawn a dragon, and the rest hatch empty.
			if (UnityEngine.Random.value > this.emptyProbability)
			{
				GameObject dragon = (GameObject)UnityEngine.Object.Instantiate(this.dragonPrefab);
				dragon.GetComponent<SleepScript>().Nest = this.Nest.gameObject;
				this.Nest.Dragon = dragon;
				dragon.transform.parent = this.Nest.transform.parent;
				dragon.transform.position = this.Nest.NestPoint.position;
				Managers.Objects.DragonManager.RegisterDragon(dragon);
			}
			// Non-preview eggs need Nest set. The nest slot is freed at once, while the egg object
			// is destroyed only after 3 seconds.
			UnityEngine.Object.Destroy(base.gameObject, 3f);
			this.Nest.Egg = null;
		}
	}

	public void MakeClickable()
	{
		base.GetComponent<BoxCollider>().size = new Vector3(1f, 1.3f, 3.5f);
	}

	public void MakeNonClickable()
	{
		base.GetComponent<BoxCollider>().size = new Vector3(0.1f, 0.1f, 0.1f);
	}
}
