/*
 * Applies one of three gnome tiers, choosing the highest bought upgrade (level 3 wins over level
 * 2, otherwise level 1). Each tier sets the material on every SkinnedMeshRenderer under the gnome
 * and copies its movement speed, animation speed and working strength into the walking, animator
 * and working scripts. References are cached in Awake so RefreshLevel already works when
 * GnomeCoordinator calls it from Start and from the upgrade events.
 */
using UnityEngine;

public class GnomeLevelScript : MonoBehaviour
{
	public Material level1Material;
	public Material level2Material;
	public Material level3Material;

	private CreatureWalkingScript walk;
	private GnomeAnimator animator;
	private GnomeWorkingScript work;

	// walk speeds
	public float walkSpeedLvl1 = 0.6f;
	public float walkAnimSpeedLvl1 = 0.7f;
	public float runSpeedLvl1 = 1.3f;
	public float runAnimSpeedLvl1 = 1.5f;

	public float walkSpeedLvl2 = 0.8f;
	public float walkAnimSpeedLvl2 = 0.9f;
	public float runSpeedLvl2 = 1.5f;
	public float runAnimSpeedLvl2 = 1.7f;

	public float walkSpeedLvl3 = 1f;
	public float walkAnimSpeedLvl3 = 1.1f;
	public float runSpeedLvl3 = 1.7f;
	public float runAnimSpeedLvl3 = 1.9f;

	// work strength
	public float workingStrengthLvl1 = 1f;
	public float workingStrengthLvl2 = 1.4f;
	public float workingStrengthLvl3 = 2f;

	void Awake()
	{
		walk = GetComponent<CreatureWalkingScript>();
		animator = GetComponent<GnomeAnimator>();
		work = GetComponent<GnomeWorkingScript>();
	}

	public void RefreshLevel()
	{
		if (Managers.Player.Gnome3Upgrade)
		{
			SetLevel3();
		}
		else if (Managers.Player.Gnome2Upgrade)
		{
			SetLevel2();
		}
		else
		{
			SetLevel1();
		}
	}


	private void SetLevel1()
	{
		SetLevel(
			level1Material,
			walkSpeedLvl1,
			walkAnimSpeedLvl1,
			runSpeedLvl1,
			runAnimSpeedLvl1,
			workingStrengthLvl1);
	}

	private void SetLevel2()
	{
		SetLevel(
			level2Material,
			walkSpeedLvl2,
			walkAnimSpeedLvl2,
			runSpeedLvl2,
			runAnimSpeedLvl2,
			workingStrengthLvl2);
	}

	private void SetLevel3()
	{
		SetLevel(
			level3Material,
			walkSpeedLvl3,
			walkAnimSpeedLvl3,
			runSpeedLvl3,
			runAnimSpeedLvl3,
			workingStrengthLvl3);
	}

	private void SetLevel(
		Material material,
		float walkSpeed,
		float walkAnimSpeed,
		float runSpeed,
		float runAnimSpeed,
		float workingStrength)
	{
		// set material
		SkinnedMeshRenderer[] skinnedMeshRenderers = 
			GetComponentsInChildren<SkinnedMeshRenderer>();
		
		// Children include both facing models, so each gets the tier material.
		foreach (SkinnedMeshRenderer skinnedMeshRenderer in skinnedMeshRenderers) {
			skinnedMeshRenderer.material = material;
		}
		
		// set walk speeds
		walk.WalkSpeed = walkSpeed;
		// Only moves started afterwards use the new speeds; a running iTween keeps the time
		// computed at its start.
		walk.RunSpeed = runSpeed;
		animator.WalkAnimSpeed = walkAnimSpeed;
		animator.RunAnimSpeed = runAnimSpeed;
		
		// set working speed
		work.WorkingStrength = workingStrength;
	}
}
