/*
 * Keeps the list of cave chests (Chest components under the Chests object, apart from the jewelery
 * chest) and computes totals over them. The list is built lazily when first needed and rebuilt by
 * Restore. Registering and unregistering keep it current, and each change raises
 * ChestNumberChanged and then GemCountChanged.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChestManager : MonoBehaviour
{
	public delegate void GemCountChangedHandler();

	public delegate void ChestNumberChangedHandler(int chestCount);

	private static ChestManager instance = null;

	private IList<GameObject> caveChests;

	private GameObject chests;

	private GameObject chestJewelery;

	/// <summary>
	/// Each cave chest already owned raises the next chest's price by this step.
	/// </summary>
	private int chestPriceStep = 50;

	public event ChestManager.GemCountChangedHandler GemCountChanged;

	public event ChestManager.ChestNumberChangedHandler ChestNumberChanged;

	public static ChestManager GetInstance()
	{
		if (instance == null)
		{
			// The manager is cached after the first find. If none is found, the null is not
			// cached, so later calls search again.
			instance = FindObjectOfType(typeof(ChestManager)) as ChestManager;
			if (instance == null)
			{
				Debug.LogError("No ChestManager found!");
			}
		}
		return instance;
	}

	public GameObject Chests
	{
		get
		{
			if (this.chests == null)
			{
				this.chests = GameObject.Find("Chests");
			}
			return this.chests;
		}
	}

	public GameObject ChestJewelery
	{
		get
		{
			if (this.chestJewelery == null)
			{
				foreach (Chest chest in FindObjectsOfType(typeof(Chest)))
				{
					// With several jewelery chests, the loop keeps the last one found.
					if (chest.jeweleryChest)
					{
						this.chestJewelery = chest.gameObject;
					}
				}
			}
			return this.chestJewelery;
		}
	}

	public void TriggerGemCountChanged()
	{
		if (this.GemCountChanged != null)
		{
			this.GemCountChanged();
		}
	}

	private void TriggerChestNumberChanged()
	{
		if (this.ChestNumberChanged != null)
		{
			// Listeners get the new count. A gem count change follows, since adding or removing a
			// chest changes the totals over the chests.
			this.ChestNumberChanged(this.caveChests.Count);
		}
		this.TriggerGemCountChanged();
	}

	public void Restore()
	{
		// The list is rebuilt from the hierarchy before each chest restores its own state.
		this.FindAndFillCaveChests();
		foreach (GameObject chest in this.caveChests)
		{
			chest.GetComponent<Chest>().Restore();
		}
		if (this.ChestJewelery != null)
		{
			Chest jewelery = this.ChestJewelery.GetComponent<Chest>();
			jewelery.Restore();
			jewelery.RefreshGemsVisibility();
		}
	}

	public GameObject[] GetAllCaveChests()
	{
		if (this.caveChests == null)
		{
			this.FindAndFillCaveChests();
		}
		// This returns a copy, so callers cannot change the list, and registering during their
		// loop does not disturb it.
		return new List<GameObject>(this.caveChests).ToArray();
	}

	public void RegisterCaveChest(GameObject chest)
	{
		if (this.caveChests == null)
		{
			this.FindAndFillCaveChests();
		}
		if (!this.caveChests.Contains(chest))
		{
			this.caveChests.Add(chest);
		}
		// Setting the parent keeps the world position, so the saved local position is put back
		// afterwards; the chest keeps the same coordinates relative to its new parent Chests.
		Vector3 localPosition = chest.transform.localPosition;
		chest.transform.parent = this.Chests.transform;
		chest.transform.localPosition = localPosition;
		this.TriggerChestNumberChanged();
	}

	public void UnregisterCaveChest(GameObject chest)
	{
		// Nothing happens before the list is first built, so in that case the chest is not
		// unparented either.
		if (this.caveChests != null)
		{
			this.caveChests.Remove(chest);
			chest.transform.parent = null;
			this.TriggerChestNumberChanged();
		}
	}

	private void FindAndFillCaveChests()
	{
		this.caveChests = new List<GameObject>();
		foreach (Chest chest in this.Chests.GetComponentsInChildren<Chest>())
		{
			if (!chest.jeweleryChest)
			{
				this.caveChests.Add(chest.gameObject);
			}
		}
		this.TriggerChestNumberChanged();
	}

	public GameObject GetNotFullCaveChest()
	{
		foreach (GameObject chest in this.GetAllCaveChests())
		{
			if (!chest.GetComponent<Chest>().IsFull())
			{
				return chest;
			}
		}
		return null;
	}

	public GameObject GetRandomChest()
	{
		GameObject[] allChests = this.GetAllCaveChests();
		if (allChests.Length == 0)
		{
			return null;
		}
		return allChests[Random.Range(0, allChests.Length)];
	}

	public int GetOverallChestsCapacity()
	{
		int capacity = 0;
		foreach (GameObject chest in this.GetAllCaveChests())
		{
			capacity += chest.GetComponent<Chest>().Capacity;
		}
		return capacity;
	}

	public int GetOverallCollectedGemCount()
	{
		int count = 0;
		foreach (GameObject chest in this.GetAllCaveChests())
		{
			count += chest.GetComponent<Chest>().GetNumberOfGemsInChest();
		}
		return count;
	}

	public int GetNextChestPrice()
	{
		// With 3 cave chests the next one costs 3 * 50 = 150; with none it costs 0.
		return this.GetAllCaveChests().Length * this.chestPriceStep;
	}
}
