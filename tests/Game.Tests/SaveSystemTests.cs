using System;
using System.IO;
using UnityEngine;
using Xunit;

public class SaveSystemTests
{
	static void StartEngine()
	{
		Engine.SavePath = Path.Combine(Path.GetTempPath(), "dragon-saves-" + Guid.NewGuid().ToString("N"));
		Engine.Reset();
	}

	static void BuildCave(string scene)
	{
		GameObject nest = Engine.MakePrefab(new GameObject("Nest"));
		nest.AddComponent<SaveDataContainer>();
		new GameObject("Nests");
		new GameObject("DayCounter").AddComponent<DayCounterScript>();
		new GameObject("SaveGame").AddComponent<SaveGameManager>().savedPrefabs = new GameObject[] { nest };
		new GameObject("SaveGameMaster").AddComponent<SaveGameMaster>();
	}

	static SaveDataContainer MakeProfileData()
	{
		GameObject data = new GameObject("Data");
		SaveDataContainer container = data.AddComponent<SaveDataContainer>();
		data.AddComponent<GameDataSaver>();
		return container;
	}

	[Fact]
	public void ProfilesAreCreatedChosenDeletedAndRememberedAcrossARestart()
	{
		StartEngine();
		Assert.Equal(0, SaveGameMaster.GetProfileCount());
		SaveGameMaster.CreateProfile("Ann");
		SaveGameMaster.CreateProfile("Bob");
		SaveGameMaster.SetActiveProfile("Bob");
		SaveDataContainer data = MakeProfileData();
		data.essences = 7;
		data.SetInCave(2, true);
		data.GetComponent<GameDataSaver>().Save("Bob", 0, string.Empty);

		Engine.Reset();
		Assert.Equal(new[] { "Ann", "Bob" }, SaveGameMaster.GetProfiles());
		Assert.Equal("Bob", SaveGameMaster.GetActiveProfile());
		data = MakeProfileData();
		data.GetComponent<GameDataSaver>().Load("Bob", 0, string.Empty);
		Assert.Equal(7, data.essences);
		Assert.True(data.IsInCave(2));
		data.GetComponent<GameDataSaver>().Load("Ann", 0, string.Empty);
		Assert.Equal(0, data.essences);

		GameUtils.DeleteProfile("Bob");
		Assert.Equal(new[] { "Ann" }, SaveGameMaster.GetProfiles());
		Assert.Equal("Ann", SaveGameMaster.GetActiveProfile());
		Assert.False(Directory.Exists(Path.Combine(Engine.SavePath, "Bob")));
	}

	[Fact]
	public void AFreshSceneCallsBackOnceWithoutRestoredGame()
	{
		StartEngine();
		Engine.SceneBuilder = BuildCave;
		Engine.LoadScene("Cave");
		int calls = 0;
		bool restored = true;
		SaveGameManager.instance.CallWhenDoneLoading(() => { calls++; restored = SaveGameManager.instance.RestoredGame; });
		Engine.Frame();
		Engine.Frame();
		Assert.Equal(1, calls);
		Assert.False(restored);
	}

	[Fact]
	public void ASavedGameComesBackWithItsPrefabObjectsAndFields()
	{
		StartEngine();
		SaveGameMaster.CreateProfile("Ann");
		SaveGameMaster.SetActiveProfile("Ann");
		Engine.SceneBuilder = BuildCave;
		Engine.LoadScene("Cave");
		Engine.Frame();
		GameObject prefab = SaveGameManager.instance.savedPrefabs[0];
		for (int i = 1; i <= 2; i++) {
			GameObject nest = (GameObject) UnityEngine.Object.Instantiate(prefab);
			nest.transform.parent = GameObject.Find("Nests").transform;
			nest.transform.localPosition = new Vector3(i, 0, -4);
			nest.GetComponent<SaveDataContainer>().essences = 10 * i;
		}
		GameObject spark = (GameObject) UnityEngine.Object.Instantiate(Engine.MakePrefab(new GameObject("Spark")));
		spark.transform.parent = GameObject.Find("Nests").transform;
		GameObject.Find("DayCounter").GetComponent<DayCounterScript>().day = 5;
		GameUtils.SaveGameChapter(1);
		Assert.True(SaveGameManager.SaveGameExists("Ann", GameUtils.GetSaveSlot(1, 0)));

		SaveGameMaster.instance.Load("Ann", GameUtils.GetSaveSlot(1, 0));
		Engine.Frame();
		int calls = 0;
		bool restored = false;
		SaveGameManager.instance.CallWhenDoneLoading(() => { calls++; restored = SaveGameManager.instance.RestoredGame; });
		Engine.Frame();
		Engine.Frame();
		Assert.Equal(1, calls);
		Assert.True(restored);
		Assert.Equal(5, GameObject.Find("DayCounter").GetComponent<DayCounterScript>().day);
		SaveDataContainer[] nests = GameObject.Find("Nests").GetComponentsInChildren<SaveDataContainer>();
		Assert.Equal(2, nests.Length);
		Assert.Equal(2, GameObject.Find("Nests").transform.childCount);
		Assert.Equal("Nest(Clone)", nests[1].name);
		Assert.Equal(20, nests[1].essences);
		Assert.Equal(2f, nests[1].transform.localPosition.x);
	}
}
