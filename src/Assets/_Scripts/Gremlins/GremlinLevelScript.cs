/*
 * Applies a gremlin's upgrade level. RefreshLevel picks the highest level bought, and SetLevel
 * pushes that level's material to every skinned mesh below the object and its walk and run speeds
 * to the walking script and the animator.
 */
using UnityEngine;

public class GremlinLevelScript : MonoBehaviour {

	public Material level1Material;
	public Material level2Material;
	public Material level3Material;

	public float walkSpeedLvl1 = 0.6f;
	public float walkAnimSpeedLvl1 = 0.7f;

	public float runSpeedLvl1 = 1.3f;
	public float runAnimSpeedLvl1 = 1.5f;

	public float walkSpeedLvl2 = 0.8f;
	public float walkAnimSpeedLvl2 = 0.9f;

	public float runSpeedLvl2 = 1.5f;
	public float runAnimSpeedLvl2 = 1.7f;

	public float walkSpeedLvl3 = 1.0f;
	public float walkAnimSpeedLvl3 = 1.1f;

	public float runSpeedLvl3 = 1.7f;
	public float runAnimSpeedLvl3 = 1.9f;

	private CreatureWalkingScript walk;
	private GremlinAnimator animator;

	/// <summary>
	/// Components are cached here, so RefreshLevel works only after Awake has run.
	/// </summary>
	void Awake() {
		walk = GetComponent<CreatureWalkingScript>();
		animator = GetComponent<GremlinAnimator>();
	}

	//обновление текущего уровня гремлинов
	public void RefreshLevel() {
		// Level 3 wins over level 2; e.g. with Gremlin2Upgrade true and Gremlin3Upgrade false, the
		// defaults give walk speed 0.8 and walk animation speed 0.9.
		if(Managers.Player.Gremlin3Upgrade)
			SetLevel3();
		else if(Managers.Player.Gremlin2Upgrade)
			SetLevel2();
		else
			SetLevel1();
	}

	private void SetLevel1() {
		SetLevel(level1Material, walkSpeedLvl1, walkAnimSpeedLvl1, runSpeedLvl1, runAnimSpeedLvl1);
	}

	private void SetLevel2() {
		SetLevel(level2Material, walkSpeedLvl2, walkAnimSpeedLvl2, runSpeedLvl2, runAnimSpeedLvl2);
	}

	private void SetLevel3() {
		SetLevel(level3Material, walkSpeedLvl3, walkAnimSpeedLvl3, runSpeedLvl3, runAnimSpeedLvl3);
	}

	private void SetLevel(Material material, float walkSpeed, float walkAnimSpeed, float runSpeed, float runAnimSpeed) {
		foreach(SkinnedMeshRenderer skinnedMesh in GetComponentsInChildren<SkinnedMeshRenderer>()) {
			skinnedMesh.material = material;
		}

		walk.WalkSpeed = walkSpeed;
		walk.RunSpeed = runSpeed;

		animator.WalkAnimSpeed = walkAnimSpeed;
		animator.RunAnimSpeed = runAnimSpeed;
	}
}
