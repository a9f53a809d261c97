/*
 * A gem slot of one GEM_TYPE on a product. AcquireGem takes a matching gem from the chest, parents
 * it to the slot and bounces it in. When that tween ends, HideGem hides the gem, makes the slot
 * sprite opaque, plays a sound and spawns particles. ReturnGem reverses this: it parents the gem
 * back to the chest, moves it to a random point in the chest area, shows it and restores the
 * slot's translucency. Start disables the slot model's click and hover triggers and zeroes its
 * collider.
 */
using UnityEngine;

public class SlotScript : MonoBehaviour
{
    public GEM_TYPE type;
    private bool occupied = false;
    private GemScript occupyingGem;
    /// <summary>
    /// Translucency shown while the slot is empty; ShowGem reapplies it when a gem is returned.
    /// </summary>
    private float alpha = 0.5f;

    public bool Occupied {
        get {
            return occupied;
        }
    }

    /// <summary>
    /// Recolors the sprite at once, even while a gem sits in the slot.
    /// </summary>
    public float Alpha {
        set {
            alpha = value;
            PackedSprite view = transform.FindChild("view/@model").GetComponent<PackedSprite>();
            view.SetColor(new Color(1.0f,1.0f,1.0f,alpha));
        }
    }
	
	// Use this for initialization
	void Start () {
        Transform model = transform.FindChild("view/@model");
        model.GetComponent<OnClickTrigger>().deactivated = true;
        model.GetComponent<OnHoverTrigger>().deactivated = true;
        PackedSprite view = model.GetComponent<PackedSprite>();
        view.SetColor(new Color(1.0f,1.0f,1.0f,alpha));
        // A zero-size box collider leaves the model with nothing for raycasts to hit.
        model.GetComponent<BoxCollider>().size = Vector3.zero;
	}

    public void ReturnGem()
    {
        // Expects occupyingGem to have been set by AcquireGem.
        occupyingGem.gameObject.transform.parent = Managers.Objects.ChestManager.ChestJewelery.transform;
        Area area = Managers.Objects.ChestManager.ChestJewelery.GetComponent<Area>();
        Vector3 position = area.GetRandomPositionFromArea();
        
        iTween.MoveTo(occupyingGem.gameObject, iTween.Hash(
            "x", position.x,
            "y", position.y,
            "time", 0.5f,
            "easetype", iTween.EaseType.easeInOutCubic));
        
        // ShowGem still uses occupyingGem, so the fields are cleared only after it runs.
        ShowGem();
        occupied = false;
        occupyingGem = null;
    }

    public void AcquireGem()
    {
        GemScript gem = Managers.Objects.ChestManager.ChestJewelery.GetComponent<Chest>().GetGemOfType(type);
        // Receives null when the chest has no gem of this type, and the slot then stays empty.
        if (gem != null)
        {
            occupied = true;
            occupyingGem = gem;
            if (gameObject == null)
            {
                Debug.Log("WTF.. go is null");
            }
            gem.gameObject.transform.parent = transform;
            // The tween ends at the slot's world position; on completion iTween calls HideGem by
            // name on this GameObject, while occupied is already true during the bounce.
            Vector3 position = transform.position;
            // Bounce!
            iTween.MoveTo(gem.gameObject, iTween.Hash(
                "x", position.x,
                "y", position.y,
                "z", position.z,
                "time", 0.3f,
                "easetype", iTween.EaseType.bounceOut,
                "oncomplete", "HideGem",
                "oncompletetarget", gameObject));
        }
    }

    private void HideGem()
    {
        // The gem stays a child of the slot but inactive, and the opaque sprite now shows the slot
        // as filled.
        occupyingGem.gameObject.SetActiveRecursively(false);
        PackedSprite view = transform.FindChild("view/@model").GetComponent<PackedSprite>();
        view.SetColor(new Color(1.0f,1.0f,1.0f,1.0f));
        Managers.Audio.GemInserted.Play();
        ShowGemPutParticles();
    }

    private void ShowGem()
    {
        occupyingGem.gameObject.SetActiveRecursively(true);
        PackedSprite view = transform.FindChild("view/@model").GetComponent<PackedSprite>();
        view.SetColor(new Color(1.0f,1.0f,1.0f,alpha));
        Managers.Audio.GemBack.Play();
    }

    private void ShowGemPutParticles()
    {
        GameObject particles = (GameObject)Instantiate(Managers.Prefabs.gemPutInPartices);
        particles.transform.parent = transform;
        particles.transform.localPosition = Vector3.zero;
    }
}
