/*
 * Tracks a hero's hit points as three consecutive stages and reacts to each hit with a random
 * sound, a particle burst, a HeroHitMessage broadcast on this GameObject, and a material swap on
 * every skinned mesh in its children. Crossing into the next stage drops that stage's item at the
 * hero's position; the final hit also sends HeroKilled.
 */
using UnityEngine;

public class HeroKillingScript : MonoBehaviour {
	public int lives1 = 2;
	public int lives2 = 2;
	public int lives3 = 2;
	
	public Material mat1;
	public Material mat2;
	public Material mat3;
	public Material mat4;
	
	public GameObject dropItem1;
	public GameObject dropItem2;	
	public GameObject dropItem3;
	
	private int actualLives;
		
	public AudioClip[] hitSounds;
	
	public GameObject heroHitParticles;
	
	public bool Dead {
		get {
			return actualLives <= 0;
		}
	}
	
	
	void Start () {
		actualLives = lives1 + lives2 + lives3;	
	}
	
	private void ModelClicked() {
		HeroHit();
	}
	
	
	/// <summary>
	/// With 2/2/2 the pool starts at 6: hits leave 5 (mat1), 4 (mat2, dropItem1), 3 (mat2), 2
	/// (mat3, dropItem2), 1 (mat3), 0 (mat4, dropItem3, HeroKilled); below zero no branch matches.
	/// </summary>
	public void HeroHit() {
		PlayHitSound();
		
		ShowParticles();
		
		SendMessage("HeroHitMessage");
		
		actualLives--;
		if (actualLives > (lives2 + lives3)) {
			ApplyMaterial(mat1);
		} else if (actualLives > lives3) {
			ApplyMaterial(mat2);
			if (actualLives == (lives2 + lives3)) {
				// Result in second model
				DropItem(dropItem1);
			}
		} else if (actualLives > 0) {
			ApplyMaterial(mat3);
			if (actualLives == lives3) {
				// Result in third model
				DropItem(dropItem2);
			}
		} else if (actualLives == 0) {
			ApplyMaterial(mat4);
			// Result in death
			DropItem(dropItem3);
			SendMessage("HeroKilled");
		}
		
		
	}
	
	private void ApplyMaterial(Material mat) {
		foreach (SkinnedMeshRenderer renderer in GetComponentsInChildren<SkinnedMeshRenderer>()) {
			renderer.material = mat;
		}
	}
	
	private void DropItem(GameObject dropItem) {
		GameObject drop = (GameObject)Instantiate(dropItem);
		drop.transform.parent = Managers.Objects.SweepingFloor.transform;
		drop.transform.position = transform.position;
	}
	
	private void PlayHitSound() {
		AudioClip clip = hitSounds[Random.Range(0, hitSounds.Length)];
		
		audio.clip = clip;
		audio.Play();
	}
	
	private void ShowParticles() {
		Instantiate(heroHitParticles, transform.position, Quaternion.identity);
	}
}
