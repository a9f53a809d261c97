/*
 * Spawns up to three kinds of gem on separate random timers, each gated by the dragon's level and
 * by whether the last gem of that kind has been picked up. Each Update ticks the three timers.
 * When a timer expires, the gem is made at once through MakeGemCoroutine, or held back while
 * debris is in range until the DebrisProximityChecker raises DebrisesFarEnough. The coroutine
 * plays sound and animation, waits the animation's length, then spawns the gem unless Sleep has
 * set Interrupted in the meantime. Picking up a gem re-arms that kind's timer, and day start and
 * WokenUp re-arm every kind.
 */
using System;
using System.Collections;
using UnityEngine;

public class MakeGemScript : MonoBehaviour
{
	public delegate void GemBeingMadeHandler();

	public delegate void GemMadeHandler(GameObject gem);

	/// <summary>
	/// Seconds left until the next gem of kind 1; the two fields below do the same for kinds 2 and
	/// 3, and each counts down only while its picked-up flag is true.
	/// </summary>
	private float remainingTimeGem1;

	private float remainingTimeGem2;

	private float remainingTimeGem3;

	public AudioClip clipGemMade;

	public AudioClip clipGemMadeChrr;

	/// <summary>
	/// Timer bounds in whole seconds, passed to Random.Range(int, int), whose upper bound is
	/// exclusive: with 5 and 10 each delay is one of 5 to 9 seconds.
	/// </summary>
	public int maxTimeGem1 = 10;

	public int minTimeGem1 = 5;

	public int maxTimeGem2 = 10;

	public int minTimeGem2 = 5;

	public int maxTimeGem3 = 10;

	public int minTimeGem3 = 5;

	/// <summary>
	/// Compared by enum order: gem 1 needs LEVEL_1, gem 2 needs LEVEL_2 and gem 3 needs LEVEL_3 or
	/// higher.
	/// </summary>
	private DragonLevelScript.DRAGON_LEVEL actualLevel;

	/// <summary>
	/// True means no gem of this kind is out or waiting, so its timer may run; starting true lets
	/// the first timers run at once.
	/// </summary>
	private bool gem1PickedUp = true;

	private bool gem2PickedUp = true;

	private bool gem3PickedUp = true;

	private Transform gemCreator;

	private DragonAnimator animator;

	public GameObject gem1;

	public GameObject gem2;

	public GameObject gem3;

	/// <summary>
	/// Set by Sleep so that a coroutine already waiting on the make-gem animation spawns nothing,
	/// since disabling the component does not stop coroutines it has started.
	/// </summary>
	private bool interrupted;

	private DebrisProximityChecker debrisChecker;

	/// <summary>
	/// Marks kinds whose timer expired while debris was in range; MakeGemOffDebris makes each
	/// marked kind once the debris is far enough away.
	/// </summary>
	private bool makeGem1OffDebris;

	private bool makeGem2OffDebris;

	private bool makeGem3OffDebris;

	public bool Interrupted
	{
		get
		{
			return this.interrupted;
		}
		set
		{
			this.interrupted = value;
		}
	}

	public event MakeGemScript.GemBeingMadeHandler GemBeingMade;

	public event MakeGemScript.GemMadeHandler GemMade;

	private void Awake()
	{
		this.actualLevel = DragonLevelScript.DRAGON_LEVEL.LEVEL_1;
	}

	private void Start()
	{
		// Both day-start handlers re-arm every kind, so a gem that was never collected, or one
		// still held back, does not block its timer into the next day.
		Managers.Objects.CaveGameManager.DayStarted += new CaveGameManager.DayNightHandler(this.ResetGemPickUps);
		Managers.Objects.CaveGameManager.DayStarted += new CaveGameManager.DayNightHandler(this.ResetMakeGemOffDebris);
		this.gemCreator = base.transform.FindChild("view/GemCreator");
		this.animator = base.gameObject.GetComponent<DragonAnimator>();
		this.debrisChecker = base.GetComponent<DebrisProximityChecker>();
		this.debrisChecker.DebrisesFarEnough += new DebrisProximityChecker.DebrisesProximityHandler(this.MakeGemOffDebris);
		// The checker runs only while some gem is held back by debris.
		this.debrisChecker.enabled = false;
		// On day 1 or earlier the first gem comes sooner: Random.Range(2, 3) always returns 2, so
		// it appears after 2 seconds.
		if (Managers.Objects.DayCounter.Day <= 1)
		{
			this.remainingTimeGem1 = (float)UnityEngine.Random.Range(2, 3);
		}
		else
		{
			this.remainingTimeGem1 = (float)UnityEngine.Random.Range(this.minTimeGem1, this.maxTimeGem1);
		}
		this.remainingTimeGem2 = (float)UnityEngine.Random.Range(this.minTimeGem2, this.maxTimeGem2);
		this.remainingTimeGem3 = (float)UnityEngine.Random.Range(this.minTimeGem3, this.maxTimeGem3);
	}

	private void Update()
	{
		this.UpdateGem1();
		this.UpdateGem2();
		this.UpdateGem3();
	}

	private void UpdateGem1()
	{
		if (this.actualLevel < DragonLevelScript.DRAGON_LEVEL.LEVEL_1)
		{
			return;
		}
		// While a gem of this kind is out, held back, or lost to an interrupted coroutine, this
		// timer holds.
		if (!this.gem1PickedUp)
		{
			return;
		}
		this.remainingTimeGem1 -= Time.deltaTime;
		if (this.remainingTimeGem1 <= 0f)
		{
			// The next delay is drawn now but counts down only after this gem is picked up.
			this.remainingTimeGem1 = (float)UnityEngine.Random.Range(this.minTimeGem1, this.maxTimeGem1);
			this.gem1PickedUp = false;
			// Near debris the gem is not made now; the flag and the enabled checker hand it to
			// MakeGemOffDebris later.
			if (this.debrisChecker.IsInDebrisRange())
			{
				this.makeGem1OffDebris = true;
				this.debrisChecker.enabled = true;
			}
			else
			{
				this.MakeGem(this.gem1, new GemPickUp.GemPickedUpHandler(this.Gem1PickedUp));
			}
		}
	}

	private void UpdateGem2()
	{
		// Same flow as UpdateGem1, active only from LEVEL_2 up.
		if (this.actualLevel < DragonLevelScript.DRAGON_LEVEL.LEVEL_2)
		{
			return;
		}
		if (!this.gem2PickedUp)
		{
			return;
		}
		this.remainingTimeGem2 -= Time.deltaTime;
		if (this.remainingTimeGem2 <= 0f)
		{
			this.remainingTimeGem2 = (float)UnityEngine.Random.Range(this.minTimeGem2, this.maxTimeGem2);
			this.gem2PickedUp = false;
			if (this.debrisChecker.IsInDebrisRange())
			{
				this.makeGem2OffDebris = true;
				this.debrisChecker.enabled = true;
			}
			else
			{
				this.MakeGem(this.gem2, new GemPickUp.GemPickedUpHandler(this.Gem2PickedUp));
			}
		}
	}

	private void UpdateGem3()
	{
		// Same flow as UpdateGem1, active only from LEVEL_3 up.
		if (this.actualLevel < DragonLevelScript.DRAGON_LEVEL.LEVEL_3)
		{
			return;
		}
		if (!this.gem3PickedUp)
		{
			return;
		}
		this.remainingTimeGem3 -= Time.deltaTime;
		if (this.remainingTimeGem3 <= 0f)
		{
			this.remainingTimeGem3 = (float)UnityEngine.Random.Range(this.minTimeGem3, this.maxTimeGem3);
			this.gem3PickedUp = false;
			if (this.debrisChecker.IsInDebrisRange())
			{
				this.makeGem3OffDebris = true;
				this.debrisChecker.enabled = true;
			}
			else
			{
				this.MakeGem(this.gem3, new GemPickUp.GemPickedUpHandler(this.Gem3PickedUp));
			}
		}
	}

	private void MakeGem(GameObject gemPrefab, GemPickUp.GemPickedUpHandler pickUpHandler)
	{
		base.StartCoroutine(this.MakeGemCoroutine(gemPrefab, pickUpHandler));
	}

	/// <summary>
	/// If interrupted, no gem is made and this kind's picked-up flag stays false until WokenUp or
	/// day start resets it.
	/// </summary>
	private IEnumerator MakeGemCoroutine(GameObject gemPrefab, GemPickUp.GemPickedUpHandler pickUpHandler)
	{
		base.audio.clip = this.clipGemMadeChrr;
		base.audio.Play();
		this.animator.AnimMakeGem();
		if (this.GemBeingMade != null)
		{
			this.GemBeingMade();
		}
		// Sleep during this wait is caught by the Interrupted check below.
		yield return new WaitForSeconds(this.animator.GetLenghtOfMakeGemAnim());
		if (!this.Interrupted)
		{
			base.audio.clip = this.clipGemMade;
			base.audio.Play();
			GameObject gem = (GameObject)UnityEngine.Object.Instantiate(gemPrefab);
			gem.transform.position = this.gemCreator.transform.position;
			gem.transform.parent = Managers.Objects.SweepingFloor.transform;
			if (this.GemMade != null)
			{
				// GemMade listeners get the gem before the pickup handler is attached; that
				// handler is what sets this kind's picked-up flag back to true.
				this.GemMade(gem);
			}
			gem.GetComponent<GemPickUp>().GemPickedUp += pickUpHandler;
		}
	}

	/// <summary>
	/// Makes every held-back kind at once, then clears the marks and stops the checker until
	/// another timer expires near debris.
	/// </summary>
	private void MakeGemOffDebris()
	{
		if (this.makeGem1OffDebris)
		{
			this.MakeGem(this.gem1, new GemPickUp.GemPickedUpHandler(this.Gem1PickedUp));
		}
		if (this.makeGem2OffDebris)
		{
			this.MakeGem(this.gem2, new GemPickUp.GemPickedUpHandler(this.Gem2PickedUp));
		}
		if (this.makeGem3OffDebris)
		{
			this.MakeGem(this.gem3, new GemPickUp.GemPickedUpHandler(this.Gem3PickedUp));
		}
		this.ResetMakeGemOffDebris();
		this.debrisChecker.enabled = false;
	}

	public void SetActualLevel(DragonLevelScript.DRAGON_LEVEL level)
	{
		this.actualLevel = level;
	}

	/// <summary>
	/// Matches the WokenUp message SleepScript sends; it re-enables ticking, draws fresh delays and
	/// clears both the held-back marks and the picked-up flags.
	/// </summary>
	public void WokenUp()
	{
		base.enabled = true;
		this.Interrupted = false;
		this.remainingTimeGem1 = (float)UnityEngine.Random.Range(this.minTimeGem1, this.maxTimeGem1);
		this.remainingTimeGem2 = (float)UnityEngine.Random.Range(this.minTimeGem2, this.maxTimeGem2);
		this.remainingTimeGem3 = (float)UnityEngine.Random.Range(this.minTimeGem3, this.maxTimeGem3);
		this.ResetMakeGemOffDebris();
		this.ResetGemPickUps();
	}

	/// <summary>
	/// Stops Update ticking and the debris checker; held-back marks stay set until WokenUp clears
	/// them.
	/// </summary>
	public void Sleep()
	{
		this.Interrupted = true;
		base.enabled = false;
		this.debrisChecker.enabled = false;
	}

	private void Gem1PickedUp(GemPickUp gem)
	{
		this.gem1PickedUp = true;
	}

	private void Gem2PickedUp(GemPickUp gem)
	{
		this.gem2PickedUp = true;
	}

	private void Gem3PickedUp(GemPickUp gem)
	{
		this.gem3PickedUp = true;
	}

	private void ResetGemPickUps()
	{
		this.gem1PickedUp = true;
		this.gem2PickedUp = true;
		this.gem3PickedUp = true;
	}

	private void ResetMakeGemOffDebris()
	{
		this.makeGem1OffDebris = false;
		this.makeGem2OffDebris = false;
		this.makeGem3OffDebris = false;
	}
}
