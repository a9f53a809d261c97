/*
 * Manages one nest that holds either a dragon or an egg. Once saved-game loading is done, it
 * creates an egg only if the nest has neither. It also switches whether the egg and the nest can
 * be clicked, the nest by shrinking or restoring its box collider. Start moves the nest under the
 * shared nests object and records the collider size that MakeNestClickable later restores.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class NestScript : MonoBehaviour {

	private GameObject dragon;
	private EggScript egg;
	private Transform nestPoint;
	
	private Vector3 nestColliderSize;
	
	public GameObject eggPrefab;
	
	public GameObject Dragon {
		get {
			return dragon;
		}
		set{
			dragon = value;
		}
	}
	
	public EggScript Egg {
		get {
			return egg;
		}
		set {
			egg = value;
		}
	}
	
	/// <summary>
	/// Looked up once under view/NestPoint and then cached; CreateEgg places the egg at its local
	/// position.
	/// </summary>
	public Transform NestPoint {
		get {
			if(nestPoint == null) {
				nestPoint = transform.FindChild("view/NestPoint");
			}
			
			return nestPoint;
		}
	}
	
	void Start() {
		transform.parent = Managers.Objects.Nests.transform;
		
		nestColliderSize = GetComponent<BoxCollider>().size;
		// A collider narrower than 0.1 leaves no usable size to restore, so a default size is set
		// and remembered instead.
		if(nestColliderSize.x < 0.1F) {
			// reset collider size
			nestColliderSize = new Vector3(2.4F, 1.2F, 3.5F);
			GetComponent<BoxCollider>().size = nestColliderSize;
		}
		
		// Will only be here during the load process. Check for new Dragons if loading process just ended.
		SaveGameManager.instance.CallWhenDoneLoading(new SaveGameManager.FinishedLoadingDelegate(LoadingDone));
	}
	
	private void LoadingDone() {
		TryToMakeEgg();
	}
	
	// Instantiate a new eggGO
	private void CreateEgg() {
		egg = ((GameObject) GameObject.Instantiate(eggPrefab)).GetComponentInChildren<EggScript>();
		egg.Nest = this;
		egg.transform.parent = transform;
		egg.transform.localPosition = NestPoint.localPosition;
		
		MakeEggNonClickable();
	}
	
	// Create a new eggGO if non is there and the dragon is not there either
	public void TryToMakeEgg() {
		if(Dragon == null && Egg == null) {
			CreateEgg();
		}
	}
	
	public void MakeEggClickable() {
		if(Egg != null) {
			// The egg leaves the nest and becomes its sibling under the nest's parent before it
			// turns clickable.
			Egg.transform.parent = transform.parent;
			Egg.MakeClickable();
		}
	}
	
	public void MakeEggNonClickable() {
		if(Egg != null) {
			Egg.MakeNonClickable();
		}
	}
	
	public void MakeNestClickable() {
		GetComponent<BoxCollider>().size = nestColliderSize;
	}
	
	public void MakeNestNonClickable() {
		GetComponent<BoxCollider>().size = new Vector3(0.1F, 0.1F, 0.1F);
	}
	
	private void ItemBought() {
		Managers.Player.TriggerPopulationChanged();
	}
	
	private void ItemSold() {
		transform.parent = null;
		if(Dragon != null) {
			Managers.Objects.DragonManager.UnregisterDragon(dragon);
		}
		Managers.Player.EditCavePopulation--;
		Managers.Player.TriggerPopulationChanged();
	}
}
