// The host's builder of the cave's heroes: the knight, mage and thief with their left and right models, the
// respawn points and way points under SpawnPoints, the items heroes drop, the hit particles, the hero essence, the
// mage's ice bolt and ice cube, the dragons' health bar and attack clip, the troll nest and troll, and the worm.
// The attack clips' events (DealDamage) do what the animation events of the Unity clips do.
using UnityEngine;
using static Host.Build;

namespace Host
{
	public static partial class CaveScene
	{
		static partial void AddHeroParts()
		{
			heroManager.heroesNumberMin = 1;
			// The maximum grows with the chapter: chapter 2 allows 1 to 3 heroes, chapter 4 allows
			// 1 to 5.
			heroManager.heroesNumberMax = 1 + chapter; // 1 or 2 heroes in chapter 1
			// GameObject.Find needs an active HeroEssenceManager in the scene already.
			Area essenceArea = Add<Area>(GameObject.Find("HeroEssenceManager"));
			essenceArea.axisV = new Vector3(0, 0, 1);
			essenceArea.center = new Vector3(0, 0, -5);
			essenceArea.sizeU = 22;
			essenceArea.sizeV = 14;
			// Made here only when no earlier part has set it.
			if (prefabs.evaporateParticles == null)
				prefabs.evaporateParticles = HeroParticles("EvaporateParticles", 1f);

			GameObject essence = Prefab("HeroEssence");
			Add<BoxCollider>(essence);
			Add<ParticleEmitter>(essence);
			Add<HeroEssence>(essence);
			GameObject hit = HeroParticles("HeroHitParticles", 0.5f);

			GameObject knight = Hero<KnightCoordinator>("Knight", essence);
			Lives2(knight, hit, "Helmet", "Shield", "Sword", "Armour");
			// The knight's hit lands half a second into each one-second loop.
			Attack(knight.GetComponent<Animation>(), "knightDamageDeal", 1f, 0.5f);
			prefabs.knightPrefab = knight;

			GameObject mage = Hero<MageCoordinator>("Mage", essence);
			Lives2(mage, hit, "Hat", "Book", "Staff", "Cloak");
			MageAnimator mageAnimator = mage.GetComponent<MageAnimator>();
			foreach (string model in new[] { "view/LeftModel", "view/RightModel" })
				mage.transform.Find(model).animation.AddClip(AnimClip("cast", 4f), "cast"); // the ice bolt goes after 3 s of it
			mageAnimator.magicBallParentLeft = mage.transform.Find("view/LeftModel/Hand");
			mageAnimator.magicBallParentRight = mage.transform.Find("view/RightModel/Hand");
			mageAnimator.magicBall1Particles = Prefab("MagicBall1");
			Add<ParticleEmitter>(mageAnimator.magicBall1Particles);
			mageAnimator.magicBall2Particles = HeroParticles("MagicBall2", 1f);
			MageCoordinator mageScript = mage.GetComponent<MageCoordinator>();
			mageScript.iceBoltPrefab = IceBolt();
			mageScript.iceBoltHitParticles = HeroParticles("IceBoltHitParticles", 1f);
			mageScript.iceCubePrefab = IceCube();
			prefabs.magePrefab = mage;

			GameObject thief = Hero<ThiefCoordinator>("Thief", essence);
			// The thief uses HeroKillingScript rather than HeroKillingScript2, with four materials
			// and three drop items.
			HeroKillingScript thiefLives = thief.GetComponent<HeroKillingScript>();
			thiefLives.heroHitParticles = hit;
			thiefLives.hitSounds = new[] { Clip("ThiefHit1"), Clip("ThiefHit2") };
			thiefLives.mat1 = Mat("Thief1"); thiefLives.mat2 = Mat("Thief2"); thiefLives.mat3 = Mat("Thief3"); thiefLives.mat4 = Mat("Thief4");
			thiefLives.dropItem1 = DropItem("Hood");
			thiefLives.dropItem2 = DropItem("Dagger");
			thiefLives.dropItem3 = DropItem("Boots");
			prefabs.thiefPrefab = thief;

			// heroes come in from either side of the cave: from the way point outside to the one inside
			RespawnPoint("Left", -18, -10);
			RespawnPoint("Right", 18, 10);

			// the dragons' health bar and the attack clip whose event hits the knight they fight
			GameObject healthBar = Prefab("DragonHealthBar");
			Add<DragonHealthBarScript>(healthBar);
			Add<UIProgressBar>(Obj("Bar", healthBar));
			// Dragons get the bar and attack clip only when AddDragonParts has run first.
			if (dragonPrefabs != null)
				foreach (GameObject dragon in dragonPrefabs) {
					DragonFightingScript fight = dragon.GetComponent<DragonFightingScript>();
					fight.healthBarPrefab = healthBar;
					fight.healthBarOffset = new Vector3(0, 3.5f, 0);
					Attack(dragon.GetComponent<Animation>(), "dragonDamageDeal", 1f, 0.5f);
				}

			GameObject nest = TrollNest();
			guiManager.buyTrollButton.GetComponent<BuyTrollButton>().nestPrefab = nest;
			savedPrefabs.Add(nest);
			Worm();
		}

		// a hero: its coordinator (and what it requires), models, walking and lives
		static GameObject Hero<T>(string name, GameObject essence) where T : AbstractHeroCoordinator
		{
			GameObject hero = Prefab(name);
			GameObject view = Obj("view", hero, 0, 1, 0);
			Add<BoxCollider>(view).size = new Vector3(1, 2, 1);
			Add<ModelObjectClickedScript>(view);
			GameObject left = Model("LeftModel", view), right = Model("RightModel", view);
			Obj("Hand", left, -0.5f, 0.5f, 0);
			Obj("Hand", right, 0.5f, 0.5f, 0);
			Add<Animation>(hero);
			Add<AudioSource>(hero);
			Add<WayPointMover>(hero);
			T coordinator = Add<T>(hero);
			coordinator.heroEssencePrefab = essence;
			DoubleModelController models = hero.GetComponent<DoubleModelController>() ?? Add<DoubleModelController>(hero);
			models.leftModel = left;
			models.rightModel = right;
			return hero;
		}

		static GameObject Model(string name, GameObject parent)
		{
			GameObject model = Obj(name, parent);
			Add<Animation>(model);
			Add<SkinnedMeshRenderer>(model);
			return model;
		}

		// four lives of two hits each; an item dropped as each is lost
		static void Lives2(GameObject hero, GameObject hit, string item1, string item2, string item3, string item4)
		{
			HeroKillingScript2 lives = hero.GetComponent<HeroKillingScript2>();
			lives.heroHitParticles = hit;
			lives.hitSounds = new[] { Clip(hero.name + "Hit1"), Clip(hero.name + "Hit2") };
			// Names follow the hero, for example "KnightHit1" for a hit sound and
			// "Knight1".."Knight5" for the materials.
			lives.mat1 = Mat(hero.name + "1"); lives.mat2 = Mat(hero.name + "2"); lives.mat3 = Mat(hero.name + "3");
			lives.mat4 = Mat(hero.name + "4"); lives.mat5 = Mat(hero.name + "5");
			lives.dropItem1 = DropItem(item1);
			lives.dropItem2 = DropItem(item2);
			lives.dropItem3 = DropItem(item3);
			lives.dropItem4 = DropItem(item4);
		}

		// an item on the floor: a click on its model takes it for money
		static GameObject DropItem(string name)
		{
			GameObject item = Prefab(name);
			GameObject model = Obj("model", item);
			Add<MeshRenderer>(model);
			Add<BoxCollider>(model);
			Add<HeroDropItemScript>(model);
			return item;
		}

		static Material Mat(string name)
		{
			Material material = new Material((Shader)null);
			material.name = name;
			return material;
		}

		static AnimationClip AnimClip(string name, float length)
		{
			AnimationClip clip = new AnimationClip();
			clip.name = name;
			clip.length = length;
			return clip;
		}

		// the looping attack clip of a fighter's own Animation: its event deals the damage
		static void Attack(Animation anim, string name, float length, float hitTime)
		{
			AnimationClip clip = AnimClip(name, length);
			// Looping, so the DealDamage event fires once per loop while the clip plays.
			clip.wrapMode = WrapMode.Loop;
			AnimationEvent hit = new AnimationEvent();
			hit.functionName = "DealDamage";
			hit.time = hitTime;
			clip.AddEvent(hit);
			anim.AddClip(clip, name);
			// Set as the default clip of that Animation.
			anim.clip = clip;
		}

		// particles that go away by themselves
		static GameObject HeroParticles(string name, float seconds)
		{
			GameObject particles = Prefab(name);
			Add<ParticleEmitter>(particles);
			Add<OnStartTrigger>(particles);
			AutoDestroyParticlesAction destroy = Add<AutoDestroyParticlesAction>(particles);
			// The particles live at most these seconds and stop emitting after 0.5 s.
			destroy.timeBeforeDestroyMax = seconds;
			destroy.particlesEmitStopTime = 0.5f;
			return particles;
		}

		static GameObject IceBolt()
		{
			// The bolt lives at most 10 s and homes at speed 8.
			GameObject bolt = HeroParticles("IceBolt", 10f);
			HomingScript homing = Add<HomingScript>(bolt);
			homing.speed = 8;
			return bolt;
		}

		// the ice round a frozen dragon: its cracks show more with each click, the fifth breaks it
		static GameObject IceCube()
		{
			GameObject cube = Prefab("IceCube");
			GameObject view = Obj("view", cube, 0, 1.5f, 0);
			Add<BoxCollider>(view).size = new Vector3(3, 3, 3);
			Add<ModelObjectClickedScript>(view);
			IceCube ice = Add<IceCube>(cube);
			// Five crack sprites, Cube1 to Cube5, one for each click.
			ice.cubes = new PackedSprite[5];
			for (int i = 0; i < 5; i++)
				ice.cubes[i] = Add<PackedSprite>(Obj("Cube" + (i + 1), view));
			ice.cubeModel = Obj("BrokenCube", cube);
			Add<Animation>(ice.cubeModel);
			ice.iceCubeParticles = HeroParticles("IceCubeParticles", 0.5f);
			return cube;
		}

		// a respawn point with the way point outside the cave (where heroes come from and run back to) and inside it
		static void RespawnPoint(string side, float outsideX, float insideX)
		{
			// The respawn point and the outside way point share one spot. Left runs from x -18 to
			// -10, Right from 18 to 10, all at z -4.
			GameObject point = Obj("HeroRespawnPoint" + side, spawnPoints, outsideX, 0, -4);
			WayPoint outside = Add<WayPoint>(Obj("WayPoint" + side + "Outside", spawnPoints, outsideX, 0, -4));
			WayPoint inside = Add<WayPoint>(Obj("WayPoint" + side + "Inside", spawnPoints, insideX, 0, -4));
			// The order matters: outside first, then inside.
			Add<HeroRespawnPoint>(point).startingWaypoints = new[] { outside, inside };
		}

		// the troll's nest (bought, placed and sold like the others) and the troll that sleeps in it at night
		static GameObject TrollNest()
		{
			GameObject troll = Prefab("Troll");
			GameObject view = Obj("view", troll);
			GameObject left = Obj("LeftModel", view), right = Obj("RightModel", view);
			foreach (GameObject model in new[] { left, right }) {
				Add<Animation>(model);
				Add<SkinnedMeshRenderer>(model);
			}
			Obj("BubblePoint", view, 0, 3, 0);
			Add<AudioSource>(troll).clip = Clip("TrollSmack");
			Add<TrollCoordinator>(troll);
			DoubleModelController models = troll.GetComponent<DoubleModelController>();
			models.leftModel = left;
			models.rightModel = right;
			TrollLevelScript level = troll.GetComponent<TrollLevelScript>();
			level.level1Material = Mat("Troll1");
			level.level2Material = Mat("Troll2");
			level.level3Material = Mat("Troll3");

			GameObject nest = Prefab("TrollNest");
			Obj("NestPoint", nest);
			Add<MeshRenderer>(Obj("view", nest));
			Add<BoxCollider>(nest).size = new Vector3(3, 1, 3);
			Add<CreatureNest>(nest).creaturePrefab = troll;
			// Comes after CreatureNest so that the sellable nest already makes its troll.
			Buyable(nest, 50); // buying's part: edit marker, BuyableItem, SellableItem
			return nest;
		}

		// the worm that crosses the back of the cave now and then, and waves once when clicked
		static void Worm()
		{
			GameObject worm = Obj("Worm", cave, -14, 0, 4);
			Add<PackedSprite>(worm);
			Add<ManualTrigger>(worm);
			Add<AudioSource>(worm);
			Worm script = Add<Worm>(worm);
			script.waveClip = Clip("WormWave");
			// The start is the worm's own starting place; it crosses to the mirrored x.
			script.startPosition = new Vector3(-14, 0, 4);
			script.endPosition = new Vector3(14, 0, 4);
			Add<BoxCollider>(worm);
			UIButton button = Add<UIButton>(worm);
			// A click on the worm calls Worm.OnClick.
			button.scriptWithMethodToInvoke = script;
			button.methodToInvoke = "OnClick";
		}
	}
}
