// The host's builder of the cave's dragons, food and eggs: the dragon of each chapter order (FIRST, SECOND,
// THIRD) with its left and right models, the nests and eggs of the three dragons (the buy buttons' prefabs), the
// hunger, zzz and sick icons, bones, particles, the level-up effect, the chef, and the food bar of the money panel.
using UnityEngine;
using static Host.Build;

namespace Host
{
	public static partial class CaveScene
	{
		// Dragon1..3, by chapter dragon order (their nests Nest1..3 are the buy buttons' nestPrefab); later parts set
		// their own fields on them (e.g. DragonFightingScript.healthBarPrefab)
		static GameObject[] dragonPrefabs;

		static partial void AddDragonParts()
		{
			prefabs.foodIconPrefab = Icon("HungerBubble");
			prefabs.zzzIconPrefab = Icon("ZzzIcon");
			GameObject sick = Prefab("SickIcon");
			Add<TextMesh>(Obj("Medicaments", sick));
			Add<SickIcon>(sick);
			prefabs.sickIconPrefab = sick;
			prefabs.bonePrefab = ShortLived("Bone", 5f, false);
			prefabs.foodParticles = Prefab("FoodParticles");
			Add<ParticleEmitter>(prefabs.foodParticles);
			prefabs.dragonLevelUpPrefab = Prefab("DragonLevelUp");
			Add<ParticleEmitter>(prefabs.dragonLevelUpPrefab);
			// Level 2 and level 3 food feed 1.5 and 2. Level 1 food keeps the prefab's own value.
			prefabs.foodPrefabLvl2.GetComponent<FoodScript>().nutritiousness = 1.5f;
			prefabs.foodPrefabLvl3.GetComponent<FoodScript>().nutritiousness = 2f;

			dragonPrefabs = new GameObject[3];
			UIButton[] buyButtons = { guiManager.buyDragon1Button, guiManager.buyDragon2Button, guiManager.buyDragon3Button };
			for (int i = 0; i < 3; i++) {
				// i is the chapter dragon order: 0 is FIRST, 1 is SECOND, 2 is THIRD.
				dragonPrefabs[i] = Dragon("Dragon" + (i + 1), (CHAPTER_DRAGON_ORDER)i);
				// the core's first nest and egg are dragon 1's; the dragon stands at the nest point, on the floor where food lands
				GameObject nest = i == 0 ? prefabs.nest1Prefab : Nest("Nest" + (i + 1));
				nest.transform.Find("view/NestPoint").localPosition = Vector3.zero;
				GameObject egg = nest.GetComponent<NestScript>().eggPrefab;
				egg.name = "Egg" + (i + 1);
				egg.GetComponent<EggScript>().dragonPrefab = dragonPrefabs[i];
				Add<EggClickClick>(egg).clickObject = Obj("ClickClick", egg, 0, 1.5f, 0);
				buyButtons[i].GetComponent<BuyDragonButton>().nestPrefab = nest;
				// Only the nests made here are added to the saved prefabs; nest 1 is not added.
				if (i > 0)
					savedPrefabs.Add(nest);
			}
			// All three dragons are saved.
			savedPrefabs.AddRange(dragonPrefabs);

			prefabs.chefPrefab = Chef();
			savedPrefabs.Add(prefabs.chefPrefab);

			GameObject bar = Obj("FoodBar", moneyBackground, 3, 0, 0);
			Add<UIProgressBar>(bar);
			Add<FoodProgressBarScript>(bar);
			Add<ClickableArea>(walkingArea);
		}

		// an icon shown over a creature's head (BubblePoint)
		static GameObject Icon(string name)
		{
			GameObject icon = Prefab(name);
			Add<PackedSprite>(icon);
			return icon;
		}

		static GameObject Nest(string name)
		{
			GameObject egg = Prefab("Egg");
			EggScript eggScript = Add<EggScript>(egg);
			// One Animation serves both the poke and the hatch.
			eggScript.animPokeEgg = eggScript.animHatch = Add<Animation>(egg);
			GameObject nest = Prefab(name);
			Obj("NestPoint", Obj("view", nest));
			Add<NestScript>(nest).eggPrefab = egg;
			return nest;
		}

		// a dragon: drawn by a left and a right model (the animators play both), its level's size on "view"
		static GameObject Dragon(string name, CHAPTER_DRAGON_ORDER order)
		{
			GameObject dragon = Prefab(name);
			GameObject view = Obj("view", dragon);
			GameObject left = Obj("LeftModel", view), right = Obj("RightModel", view);
			foreach (GameObject model in new[] { left, right }) {
				Add<Animation>(model);
				Add<SkinnedMeshRenderer>(model);
			}
			Obj("GemCreator", view, 0, 0.5f, -0.5f);
			Obj("BubblePoint", dragon, 0, 3, 0);
			Add<Animation>(dragon);
			Add<AudioSource>(dragon);
			Add<BoxCollider>(dragon);
			Add<DebrisProximityChecker>(dragon);
			Add<DragonCoordinator>(dragon);
			DoubleModelController models = dragon.GetComponent<DoubleModelController>();
			models.leftModel = left;
			models.rightModel = right;
			DragonLevelScript level = dragon.GetComponent<DragonLevelScript>();
			level.dragonOrder = order;
			level.levelUpClip = Clip("LevelUp", 2f);
			HungerScript hunger = dragon.GetComponent<HungerScript>();
			hunger.clipFeed = Clip("Feed1");
			hunger.clipFeed2 = Clip("Feed2");
			MakeGemScript gems = dragon.GetComponent<MakeGemScript>();
			gems.clipGemMade = Clip("GemMade");
			gems.clipGemMadeChrr = Clip("GemMadeChrr");
			// gemPrefabs is indexed by dragon order. It is null unless AddGemParts has run.
			gems.gem1 = gemPrefabs[(int)order][0]; // the dragon's own gems, made by the gems' part (AddGemParts), which runs first
			gems.gem2 = gemPrefabs[(int)order][1];
			gems.gem3 = gemPrefabs[(int)order][2];
			return dragon;
		}

		// the chef: cooks by day at its food positions, sends the food out when clicked
		static GameObject Chef()
		{
			GameObject chef = Prefab("Chef");
			GameObject view = Obj("view", chef);
			Add<Animation>(view);
			Add<SkinnedMeshRenderer>(view);
			Add<ParticleEmitter>(Obj("Particles", chef, 0, 2, 0));
			for (int i = 1; i <= 7; i++)
				Obj("FoodPosition" + i, chef, -1.5f + i * 0.5f, 1, -1);
			Add<BoxCollider>(chef);
			Add<ManualTrigger>(chef);
			Add<ChefScript>(chef);
			return chef;
		}
	}
}
