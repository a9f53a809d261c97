/*
 * Keeps one manager that spawns waves of heroes at random respawn points during the day and clears
 * them at night. Update counts down a random timer and calls SpawnHeroes, which parents each hero
 * under a point and sends it along that point's waypoints a frame later. NightStarted makes heroes
 * run away and destroys any left after ten seconds. DayStarted turns spawning back on and clears
 * any heroes still left from the night.
 */
using System.Collections;
using UnityEngine;

public class HeroManager : MonoBehaviour
{
    public int spawnHeroTimeMin = 15;
    public int spawnHeroTimeMax = 25;
    public int heroesNumberMin = 1;
    public int heroesNumberMax = 3;
    public int startDayToAutoSpawn = 3;

    /// <summary>
    /// Filled once in Init from the SpawnPoints children; picking a point needs at least one entry.
    /// </summary>
    private HeroRespawnPoint[] respawnPoints;

    private float timeToSpawnHero;

    private bool spawning;

    /// <summary>
    /// Set while a night clean-up is pending, so whichever comes first, the ten-second wait or
    /// DayStarted, destroys the heroes and clears it.
    /// </summary>
    private bool forcedlyRemoveAllHeroes = false;

    private static HeroManager instance = null;

    void Start()
    {
        // A second manager destroys its own object, leaving the first one as the instance.
        if (instance == null)
        {
            instance = this;
            instance.Init();
        }
        else
        {
            Destroy (gameObject);
        }
    }

    public static HeroManager GetInstance()
    {
        return instance;
    }

    private void Init()
    {
        respawnPoints = Managers.Objects.SpawnPoints.GetComponentsInChildren<HeroRespawnPoint>();
        timeToSpawnHero = Random.Range(spawnHeroTimeMin, spawnHeroTimeMax);
        // Stays disabled until DayStarted, so no time counts down before the first day.
        enabled = false;
    }

    private void Update()
    {
        if(!spawning)
        {
            return;
        }

        timeToSpawnHero -= Time.deltaTime;

        if (timeToSpawnHero <= 0)
        {
            // The integer Random.Range excludes its upper bound, so the defaults give 15 to 24
            // seconds, while the +1 below gives 1 to 3 heroes.
            timeToSpawnHero = Random.Range(spawnHeroTimeMin, spawnHeroTimeMax);
            SpawnHeroes(Random.Range(heroesNumberMin ,heroesNumberMax + 1));
        }
    }

    public void SpawnHeroes(int number)
    {
        for (int i = 0; i < number; i++)
        {
            HeroRespawnPoint point = GetRandomHeroRespawnPoint();
            GameObject hero = (GameObject)Instantiate(GetRandomHeroPrefab());
            // Parenting under the point keeps the hero inside SpawnPoints, which is where
            // GetAllHeroes looks.
            hero.transform.parent = point.transform;
            hero.transform.localPosition = Vector3.zero;

            StartCoroutine(SendOnMissionCoroutine(hero.GetComponent<AbstractHeroCoordinator>(), point));
        }

        if (number > 0)
        {
            Managers.Audio.HeroWave.Play();
        }
    }

    private GameObject GetRandomHeroPrefab()
    {
        // Values 0–32 give a thief, 33–65 a mage and 66–99 a knight, so 33, 33 and 34 in 100.
        int index = Random.Range(0, 100);

        if (index < 33)
        {
            return Managers.Prefabs.thiefPrefab;
        } else if (index < 66)
        {
            return Managers.Prefabs.magePrefab;
        }

        return Managers.Prefabs.knightPrefab;
    }

    IEnumerator SendOnMissionCoroutine(AbstractHeroCoordinator hero, HeroRespawnPoint point)
    {
        // Waits one frame, so the new hero has been initialized before it gets its waypoints.
        yield return 0;
        hero.GoOnMission(point.startingWaypoints);
    }


    private HeroRespawnPoint GetRandomHeroRespawnPoint()
    {
        int index = Random.Range(0, respawnPoints.Length);

        return respawnPoints[index];
    }

    public void NightStarted()
    {
        enabled = false;
        RemoveHeroes();
        forcedlyRemoveAllHeroes = true;
    }

    private void RemoveHeroes()
    {
        StartCoroutine(RemoveHeroesCoroutine());
    }

    IEnumerator RemoveHeroesCoroutine()
    {
        AbstractHeroCoordinator[] heroes = GetAllHeroes();

        foreach (AbstractHeroCoordinator hero in heroes)
        {
            hero.RunAway();     
        }

        yield return new WaitForSeconds(10);

        if (forcedlyRemoveAllHeroes)
        {
            ForcedlyRemoveAllHeroes();
            forcedlyRemoveAllHeroes = false;
        }
    }

    public void DayStarted()
    {
        enabled = true;
        if (Managers.Objects.DayCounter.Day >= startDayToAutoSpawn)
        {
            // Once set, spawning stays on; nights stop the countdown by disabling the component
            // instead.
            spawning = true;
        }

        if (forcedlyRemoveAllHeroes)
        {
            ForcedlyRemoveAllHeroes();
            forcedlyRemoveAllHeroes = false;
        }
    }

    private void ForcedlyRemoveAllHeroes()
    {
        foreach (AbstractHeroCoordinator hero in GetAllHeroes())
        {
            Destroy(hero.gameObject);   
        }
    }

    public AbstractHeroCoordinator[] GetAllHeroes()
    {
        return Managers.Objects.SpawnPoints.GetComponentsInChildren<AbstractHeroCoordinator>();
    }
}
