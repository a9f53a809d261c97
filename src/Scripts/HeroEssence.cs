using UnityEngine;

// The essence that a defeated hero leaves on the floor. A click collects it (one essence for
// the player); if it is not clicked within its time it evaporates. Either way it is removed
// (EssenceRemovedEvent) and destroyed. HeroEssenceManager hears of each creation, take and loss.
public class HeroEssence : MonoBehaviour
{
	public delegate void EssenceRemovedHandler(HeroEssence essence);
	public event EssenceRemovedHandler EssenceRemovedEvent;

	// Seconds an essence lasts; the essence strategy tunes it to the player's skill
	public static float TimeToEvaporate = 3f;

	public float noticableScale = 1.5f;

	private float timeLeft;
	private bool removed;

	void Start()
	{
		// TimeToEvaporate is read once at Start. Changing it affects only essences started later,
		// and an override made before Start is overwritten here.
		timeLeft = TimeToEvaporate;
		Managers.Objects.HeroEssenceManager.TriggerEssenceCreated(this);
	}

	void Update()
	{
		timeLeft -= Time.deltaTime;
		if (timeLeft <= 0 && !removed)
		{
			int left = 0;
			// The count includes this essence, which is not removed yet, so a count of one means
			// it is the last one on the floor.
			foreach (HeroEssence essence in FindObjectsOfType(typeof(HeroEssence)))
			{
				if (!essence.removed)
				{
					left++;
				}
			}
			bool lastOne = left == 1;
			Managers.Objects.HeroEssenceManager.EssenceLost(lastOne);
			Remove();
		}
	}

	void OnMouseDown()
	{
		if (removed)
		{
			return;
		}
		Managers.Player.Essences++;
		Managers.Audio.EssenceTaken.Play();
		Managers.Objects.HeroEssenceManager.EssenceTaken();
		Remove();
	}

	public void OverrideTimeToEvaporateManually(float time)
	{
		timeLeft = time;
	}

	// Makes the essence bigger so that the player sees it
	public void MakeNoticable()
	{
		transform.localScale *= noticableScale;
	}

	private void Remove()
	{
		// Set first because Destroy takes effect only at the end of the frame; a click or timeout
		// in the meantime is then ignored.
		removed = true;
		if (EssenceRemovedEvent != null)
		{
			EssenceRemovedEvent(this);
		}
		Destroy(gameObject);
	}
}
