/*
 * Remembers the dragon given to Fight so DealDamage can pass this knight and its damage to it.
 */
using UnityEngine;

public class KnightFightScript : MonoBehaviour  {
	
	private DragonCoordinator dragon;
	
	public float damage = 3;
	
	public float X;
	
	public void Fight(DragonCoordinator dragon) {
		this.dragon = dragon;
	}

	public void DealDamage() {
		dragon.GotHit(gameObject.GetComponent<KnightCoordinator>(), damage);	
	}
	
	public void StopFight() {
		dragon = null;
	}
}
