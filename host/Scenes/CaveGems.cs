// The host's builder of the cave's gems, chests and gremlins: the chapter's gem prefabs (three kinds for each
// dragon order), the gem particles, the chests' gem area, the overall gem bar, the gremlin nest and gremlin. The gems'
// sell buttons are on the jewellery table's gem counters (CaveJewelery.cs).
using UnityEngine;
using static Host.Build;

namespace Host
{
	public static partial class CaveScene
	{
		// the chapter's gems by dragon order and kind (A, B, C: made at the dragon's level 1, 2, 3), named "Gem<n><kind>"
		// with n = (chapter - 1) * 3 + order + 1, as AddGemsCheat's fields gem1A..gem12C
		static GameObject[][] gemPrefabs;
		// the gremlin's nest (also BuyGremlinButton.nestPrefab) and the gremlin that it makes
		static GameObject gremlinNest, gremlin;

		static partial void AddGemParts()
		{
			prefabs.gemParticles = Prefab("GemParticles");
			Add<ParticleEmitter>(prefabs.gemParticles);
			gemPrefabs = new GameObject[3][];
			for (int order = 0; order < 3; order++) {
				gemPrefabs[order] = new GameObject[3];
				for (int kind = 0; kind < 3; kind++) {
					// group runs from 1 to 12 over chapters 1 to 4. For example, chapter 2 and
					// order 1 give group 5.
					int group = (chapter - 1) * 3 + order + 1;
					// Three types per group, in kind order. Group 5, kind 2 gives type 14, named
					// "Gem5C".
					GEM_TYPE type = (GEM_TYPE)((group - 1) * 3 + kind);
					string name = "Gem" + group + "ABC"[kind];
					gemPrefabs[order][kind] = Gem(name, type);
				}
				// Every gem of every order is saved.
				savedPrefabs.AddRange(gemPrefabs[order]);
			}
			// The core's gem 1 to 3 prefabs are the first dragon order's kinds A, B and C.
			prefabs.gem1Prefab = gemPrefabs[0][0];
			prefabs.gem2Prefab = gemPrefabs[0][1];
			prefabs.gem3Prefab = gemPrefabs[0][2];

			// where the gems lie in a chest
			Area area = Add<Area>(prefabs.chestPrefab);
			area.axisV = new Vector3(0, 0, 1);
			area.sizeU = 1.5f;
			area.center = new Vector3(0, 0.5f, 0);

			GameObject bar = Obj("GemBar", moneyBackground, -3, 0, 0);
			Add<UIProgressBar>(bar);
			Add<GemProgressBarScript>(bar);

			gremlin = Gremlin();
			gremlinNest = Prefab("GremlinNest");
			Obj("NestPoint", gremlinNest, 0, 0, -1);
			Add<BoxCollider>(gremlinNest).size = new Vector3(1.5f, 1, 1.5f);
			Add<CreatureNest>(gremlinNest).creaturePrefab = gremlin;
			guiManager.buyGremlinButton.GetComponent<BuyGremlinButton>().nestPrefab = gremlinNest;
			savedPrefabs.Add(gremlinNest); // its gremlin is made again by the nest
		}

		// a gem: a click on its model asks GemPickUp to fly it into a chest
		static GameObject Gem(string name, GEM_TYPE type)
		{
			GameObject gem = Prefab(name);
			GameObject model = Obj("@model", Obj("view", gem));
			Add<MeshRenderer>(model);
			Add<BoxCollider>(model);
			Add<OnClickTrigger>(model);
			Add<ForwardTriggerToGameObjectAction>(model);
			Add<Animation>(gem);
			Add<GemScript>(gem).type = type;
			GemPickUp pickUp = Add<GemPickUp>(gem);
			InvokeMethodAction click = Add<InvokeMethodAction>(gem);
			click.OnScript = pickUp;
			click.OnMethodName = "TryToPickUp";
			return gem;
		}

		// a gremlin: drawn by a left and a right model, carries the gems lying on the floor to the chests
		static GameObject Gremlin()
		{
			GameObject gremlin = Prefab("Gremlin");
			GameObject view = Obj("view", gremlin);
			GameObject left = Obj("LeftModel", view), right = Obj("RightModel", view);
			foreach (GameObject model in new[] { left, right }) {
				Add<Animation>(model);
				Add<SkinnedMeshRenderer>(model);
			}
			Obj("BubblePoint", view, 0, 1.5f, 0);
			Add<GremlinCoordinator>(gremlin);
			DoubleModelController models = gremlin.GetComponent<DoubleModelController>();
			models.leftModel = left;
			models.rightModel = right;
			GremlinLevelScript level = gremlin.GetComponent<GremlinLevelScript>();
			// These materials carry only their names.
			level.level1Material = new Material((Shader)null) { name = "Gremlin1" };
			level.level2Material = new Material((Shader)null) { name = "Gremlin2" };
			level.level3Material = new Material((Shader)null) { name = "Gremlin3" };
			return gremlin;
		}
	}
}
