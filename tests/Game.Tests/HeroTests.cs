/*
 * Tests heroes in the cave: their arrival on the third day, the items and essence a beaten hero
 * drops, a knight's fight with a dragon, a mage's freezing bolt, essence evaporation, a troll's
 * smack and a thief's theft of gems. Dragon starts a day with a hatched dragon, and Hero puts a
 * prefab on the right respawn point and sends it on a mission. PathOf rebuilds an object's
 * hierarchy path so that Play's click steps can reach objects the game made. OnTheFloor lists the
 * objects under SweepingFloor that carry a given component.
 */
using System;
using System.Linq;
using Game.Tests;
using UnityEngine;
using Xunit;

public class HeroTests
{
	static void WaitUntil(Func<bool> condition, float seconds)
	{
		for (float t = 0; t < seconds && !condition(); t += Engine.FrameDelta)
			Engine.Frame();
		Assert.True(condition());
	}

	static string PathOf(GameObject go)
	{
		// The path is built from the root down, names joined by "/", as the click steps and
		// GameObject.Find take it.
		return go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;
	}

	static GameObject[] OnTheFloor<T>() where T : Component
	{
		return GameObject.Find("SweepingFloor").GetComponentsInChildren<T>().Select(c => c.gameObject).ToArray();
	}

	// a new game by day, the nest's egg hatched
	static GameObject Dragon()
	{
		Play.Start("Cave");
		Play.Do("wait 2", "click GUI/InitialBoard/OKButton", "click QuestDisplayer/QuestBriefing(Clone)/@OKButton", "click GUI/@StartDay");
		for (int i = 0; i < 5; i++)
			Play.Do("click Nests/Egg1(Clone)");
		return GameObject.Find("Nests/Dragon1(Clone)");
	}

	// a hero sent in as HeroManager sends one, from the right respawn point, or along the given way points
	static GameObject Hero(GameObject prefab, params WayPoint[] wayPoints)
	{
		HeroRespawnPoint point = GameObject.Find("SpawnPoints/HeroRespawnPointRight").GetComponent<HeroRespawnPoint>();
		GameObject hero = (GameObject)UnityEngine.Object.Instantiate(prefab);
		hero.transform.parent = point.transform;
		hero.transform.localPosition = Vector3.zero;
		// Parenting at local position zero puts the hero on the point; the 0.05 s wait lets a
		// frame pass before GoOnMission, which gets the given way points or, if there are none,
		// the point's startingWaypoints.
		Play.Do("wait 0.05");
		hero.GetComponent<AbstractHeroCoordinator>().GoOnMission(wayPoints.Length > 0 ? wayPoints : point.startingWaypoints);
		return hero;
	}

	[Fact]
	public void FromTheThirdDayHeroesComeAndABeatenHeroDropsItsItemsAndLeavesAnEssence()
	{
		Play.Start("Cave");
		Play.Do("wait 2", "click GUI/InitialBoard/OKButton", "click QuestDisplayer/QuestBriefing(Clone)/@OKButton");
		// Day 2 is set so that StartDay makes it day 3, the day the test expects heroes.
		Managers.Objects.DayCounter.Day = 2;
		Play.Do("click GUI/@StartDay");
		Assert.Equal(3, Managers.Objects.DayCounter.Day);
		WaitUntil(() => Managers.Objects.HeroManager.GetAllHeroes().Length > 0, 26);
		Assert.True(Managers.Audio.HeroWave.isPlaying);

		AbstractHeroCoordinator hero = Managers.Objects.HeroManager.GetAllHeroes()[0];
		// A hero with HeroKillingScript2 takes 8 clicks to beat and any other hero 6.
		int lives = hero.GetComponent<HeroKillingScript2>() != null ? 8 : 6;
		Play.Do("wait 2");
		for (int hit = 1; hit <= lives; hit++) {
			Assert.False(hero.IsOnRun);
			Play.Do("click " + PathOf(hero.gameObject) + "/view");
			// An item drops on every second hit, so after hit h there are h/2 by integer division,
			// e.g. 1 after hits 2 and 3.
			Assert.Equal(hit / 2, OnTheFloor<HeroDropItemScript>().Length);
		}
		Assert.True(hero.IsOnRun);
		GameObject essence = Assert.Single(OnTheFloor<HeroEssence>());

		int money = Managers.Player.Money;
		Play.Do("click " + PathOf(OnTheFloor<HeroDropItemScript>()[0]));
		Assert.InRange(Managers.Player.Money - money, 1, 2);
		// An item is worth 1 or 2 money; for an 8-life hero 4 items drop and 3 remain after one is
		// taken.
		Assert.Equal(lives / 2 - 1, OnTheFloor<HeroDropItemScript>().Length);
		Play.Do("click " + PathOf(essence));
		Assert.Equal(1, Managers.Player.Essences);
		Assert.Empty(OnTheFloor<HeroEssence>());

		WaitUntil(() => hero == null, 20);
		Assert.DoesNotContain("[error]", Play.Log);
	}

	[Fact]
	public void AKnightAndADragonHitEachOtherUntilTheDragonIsBeatenAndTheKnightWalksOn()
	{
		GameObject dragon = Dragon();
		DragonCoordinator dragonScript = dragon.GetComponent<DragonCoordinator>();
		bool died = false;
		// The flag is set through DragonDiedEvent, so the wait below ends when the dragon dies.
		dragonScript.DragonDiedEvent += d => died = true;
		WayPoint outside = new GameObject("Outside").AddComponent<WayPoint>();
		WayPoint inside = new GameObject("Inside").AddComponent<WayPoint>();
		outside.transform.position = dragon.transform.position + new Vector3(4, 0, 0);
		inside.transform.position = dragon.transform.position + new Vector3(2, 0, 0);
		// The two way points lie 4 and then 2 units to the dragon's right with radius 0, so the
		// knight walks straight to its side.
		outside.radius = inside.radius = 0;
		GameObject knight = Hero(Managers.Prefabs.knightPrefab, outside, inside);

		WaitUntil(() => GameObject.Find("Nests/Dragon1(Clone)/DragonHealthBar(Clone)/Bar") != null, 10);
		UIProgressBar bar = Play.Find<UIProgressBar>("Nests/Dragon1(Clone)/DragonHealthBar(Clone)/Bar");
		Assert.Equal(0.7f, bar.Value, 3); // the knight's 3 of the dragon's 10
		Assert.True(dragonScript.Fighting);
		WaitUntil(() => died, 6);
		// After the dragon's bar reaches 0 the knight is neither dead nor running, and it moves on
		// within a second.
		Assert.Equal(0f, bar.Value);
		Assert.False(knight.GetComponent<HeroKillingScript2>().Dead);
		Assert.NotEmpty(OnTheFloor<HeroDropItemScript>()); // the dragon's hits cost the knight lives
		Assert.False(knight.GetComponent<AbstractHeroCoordinator>().IsOnRun);
		Vector3 afterFight = knight.transform.position;
		Play.Do("wait 1");
		Assert.NotEqual(afterFight, knight.transform.position);
		Assert.DoesNotContain("[error]", Play.Log);
	}

	// the mage's ice bolt freezes the dragon and goes; the dragon that then dies leaves the cave
	[Fact]
	public void AMagesBoltFreezesADragonThatLeavesTheCaveWhenItDies()
	{
		GameObject dragon = Dragon();
		Hero(Managers.Prefabs.magePrefab);
		WaitUntil(() => dragon.GetComponent<DragonCoordinator>().Frozen, 30);
		// The death is forced with the hunger message instead of waiting for hunger; 4.1 s later
		// the dragon has left Nests.
		dragon.SendMessage("DeathFromHungerMessage");
		Play.Do("wait 4.1");
		Assert.Null(GameObject.Find("Nests/Dragon1(Clone)"));
		Assert.DoesNotContain("[error]", Play.Log);
	}

	[Fact]
	public void EssencesEvaporateInTheirTimeTheTutorialsInTenSeconds()
	{
		Play.Start("Cave");
		Play.Do("wait 2", "click GUI/InitialBoard/OKButton", "click QuestDisplayer/QuestBriefing(Clone)/@OKButton");
		GameObject prefab = Managers.Prefabs.knightPrefab.GetComponent<AbstractHeroCoordinator>().heroEssencePrefab;
		// TimeToEvaporate belongs to the class, so setting it to 3 s applies to every essence made
		// afterwards; the test checks at the end that it is still 3.
		HeroEssence.TimeToEvaporate = 3f;
		int removed = 0;
		// Each essence made here counts its EssenceRemovedEvent in removed, and 0.05 s passes
		// after it is made.
		Func<HeroEssence> essence = () => {
			HeroEssence made = ((GameObject)UnityEngine.Object.Instantiate(prefab)).GetComponent<HeroEssence>();
			made.EssenceRemovedEvent += e => removed++;
			Play.Do("wait 0.05");
			return made;
		};

		// the tutorial's two essences: the game stops for the first until it is taken, both last 10 s
		HeroEssence first = essence();
		Assert.Equal(0f, Time.timeScale);
		Engine.Mouse(first.gameObject, "OnMouseDown");
		Engine.Frame();
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(1, Managers.Player.Essences);
		essence();
		// After 9.9 s one essence has been removed, and by 10.1 s both have.
		Play.Do("wait 9.9");
		Assert.Equal(1, removed);
		Play.Do("wait 0.2");
		Assert.Equal(2, removed);

		// then the next ones last their 3 s, which the game's essence strategy leaves as it is
		essence();
		essence();
		// With the two 0.05 s waits the pair has aged 2.95 and 2.9 s, still under 3; 0.2 s later
		// both are gone.
		Play.Do("wait 2.85");
		Assert.Equal(2, removed);
		Play.Do("wait 0.2");
		Assert.Equal(4, removed);
		Assert.Equal(3f, HeroEssence.TimeToEvaporate);
		Assert.Empty(UnityEngine.Object.FindObjectsOfType(typeof(HeroEssence)));
	}

	// a troll smacks the hero it reached; one that runs from the smack is not smacked, nor the next one hunted
	[Fact]
	public void ATrollSmacksOnlyTheHeroThatItReached()
	{
		Play.Start("Cave");
		// After the cheat phrase and F1 and F2 the troll is bought, the pointer moves to (6, 0,
		// -4) and the troll nest is clicked before the day starts.
		Play.Do("wait 2", "click GUI/InitialBoard/OKButton", "click QuestDisplayer/QuestBriefing(Clone)/@OKButton", "type dragonlord", "key F1", "key F2",
			"click GUI/NightPanels/BuyPanel/Tab3Button", "click GUI/NightPanels/BuyPanel/Tab3/BuyTroll", "point 6 0 -4",
			"click CreatureNests/TrollNest(Clone)", "click GUI/@StartDay");
		GameObject troll = GameObject.Find("CreatureNests/TrollNest(Clone)/NestPoint/Troll(Clone)");
		AbstractHeroCoordinator hunted = Hero(Managers.Prefabs.knightPrefab).GetComponent<AbstractHeroCoordinator>();
		// The troll's audio starting to play is the sign that it has reached the hunted knight.
		WaitUntil(() => troll.audio.isPlaying, 20);
		WayPoint far = new GameObject("Far").AddComponent<WayPoint>();
		far.transform.position = troll.transform.position + new Vector3(-12, 0, 0);
		AbstractHeroCoordinator next = Hero(Managers.Prefabs.knightPrefab, far, far).GetComponent<AbstractHeroCoordinator>();
		next.transform.position = far.transform.position;
		// The second knight stands 12 units away; once the hunted one runs away, the far one must
		// not be made to run within a second.
		hunted.RunAway();
		Play.Do("wait 1");
		Assert.False(next.IsOnRun);
		Assert.DoesNotContain("[error]", Play.Log);
	}

	[Fact]
	public void AThiefTakesTheChestsGemsAndRunsAndDropsThemWhenBeaten()
	{
		Play.Start("Cave");
		// F3 after the phrase puts gems in the chest (9, as EscapeCheatTests counts them).
		Play.Do("wait 2", "click GUI/InitialBoard/OKButton", "click QuestDisplayer/QuestBriefing(Clone)/@OKButton", "type dragonlord", "key F3", "click GUI/@StartDay");
		Chest chest = Play.Find<Chest>("Chests/Chest(Clone)");
		int gems = chest.GetNumberOfGemsInChest();
		Assert.True(gems > 0);
		GameObject thief = Hero(Managers.Prefabs.thiefPrefab);

		WaitUntil(() => chest.GetNumberOfGemsInChest() == 0, 20);
		Assert.Equal(gems, thief.GetComponentsInChildren<GemScript>().Length);
		// The thief holds every gem with its renderers turned off.
		Assert.All(thief.GetComponentsInChildren<GemScript>().SelectMany(g => g.GetComponentsInChildren<Renderer>()), r => Assert.False(r.enabled));
		Play.Do("wait 0.5");
		// Six clicks beat the thief; its gems fall back onto the floor, can be picked up again,
		// and one essence is left.
		for (int i = 0; i < 6; i++)
			Play.Do("click " + PathOf(thief) + "/view");
		Assert.Empty(thief.GetComponentsInChildren<GemScript>());
		Assert.Equal(gems, OnTheFloor<GemScript>().Length);
		Assert.All(OnTheFloor<GemPickUp>(), g => Assert.True(g.GetComponent<GemPickUp>().enabled));
		Assert.Single(OnTheFloor<HeroEssence>());
		Assert.DoesNotContain("[error]", Play.Log);
	}
}
