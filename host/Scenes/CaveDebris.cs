// The host's builder of the cave's debris, gnomes and treasures, as the Unity scene has them: the debris under
// @debrises (some hiding a treasure) with their progress bar and working icon, the treasure, and the gnome of the
// gnome nest that the buying part (CaveBuying.cs) makes buyable. The gnome prefab is not among the saved prefabs:
// a restored nest makes its gnome anew.
using UnityEngine;
using static Host.Build;

namespace Host
{
	public static partial class CaveScene
	{
		static partial void AddDebrisParts()
		{
			GameObject bar = Prefab("DebrisProgressBar");
			Add<UIProgressBar>(bar);
			GameObject icon = Prefab("WorkingIcon");
			Add<BoxCollider>(icon);
			Add<ModelObjectClickedScript>(icon);
			GameObject treasure = Prefab("Treasure");
			ClickableModel(treasure);
			Add<TreasureScript>(treasure);

			// The arguments are x, z, seconds to remove, the pop cap gained, and the treasure with
			// its value. Debris2 hides none.
			Debris("Debris1", -10, 4, 10, 1, bar, icon, treasure, 100);
			Debris("Debris2", -2, 6, 20, 1, bar, icon, null, 0);
			Debris("Debris3", 10, -10, 40, 2, bar, icon, treasure, 300);

			prefabs.debrisRemovedParticles = Prefab("DebrisRemovedParticles");
			prefabs.impWorkingParticles = ShortLived("ImpWorkingParticles", 1f, false);

			// the gnome: its working sounds (they pace the working particles)
			GameObject gnome = gnomeNestPrefab.GetComponent<CreatureNest>().creaturePrefab;
			Add<AudioSource>(gnome);
			gnome.GetComponent<GnomeWorkingScript>().workingSounds = new AudioClip[] { Clip("GnomeWork1", 1f), Clip("GnomeWork2", 1.5f) };
		}

		static void Debris(string name, float x, float z, float timeToRemove, int popCap, GameObject bar, GameObject icon, GameObject treasure, int treasureValue)
		{
			GameObject go = Obj(name, debrises, x, 0, z);
			ClickableModel(go);
			Debris debris = Add<Debris>(go);
			debris.timeToRemove = timeToRemove;
			debris.popCapIncreasement = popCap;
			debris.progressBarPrefab = bar;
			debris.workingIconPrefab = icon;
			debris.treasurePrefab = treasure;
			// spawnTreasure follows the treasure, so debris without one never tries to spawn it.
			debris.spawnTreasure = treasure != null;
			debris.treasureValue = treasureValue;
		}

		// the "view" child whose collider takes the clicks and tells them to its owner (ModelClicked)
		static void ClickableModel(GameObject owner)
		{
			GameObject view = Obj("view", owner);
			Add<MeshRenderer>(view);
			Add<BoxCollider>(view);
			Add<ModelObjectClickedScript>(view);
		}
	}
}
