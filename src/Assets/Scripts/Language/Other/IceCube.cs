/// <summary>
/// An ice block that cracks after clicksToCrack clicks. Each click spawns particles and shows the
/// next crack sprite. The final click hides every sprite, activates the break model, shrinks the
/// collider, raises CubeCracked and destroys the object 4 s later.
/// </summary>
public class IceCube : UnityEngine.MonoBehaviour
{
	public delegate void CudeHandler();

	public int clicksToCrack = 5;

	private int clicksLeft;

	public PackedSprite[] cubes;

	public float crackAnimationSpeed = 1.3f;

	public UnityEngine.GameObject cubeModel;

	private bool alreadyCracked;

	public UnityEngine.GameObject iceCubeParticles;

	public event CudeHandler CubeCracked;

	private void Start()
	{
		clicksLeft = clicksToCrack;
		ApplyCubeSprite();
		this.cubeModel.animation["break"].speed = crackAnimationSpeed;
		this.cubeModel.SetActiveRecursively(false);
	}

	private void ModelClicked()
	{
		// Clicks are ignored after cracking, during the 4 s before the object is destroyed.
		if (alreadyCracked)
		{
			return;
		}
		clicksLeft--;
		CreateIceCubeParticles();
		if (clicksLeft == 0)
		{
			Crack();
		}
		else
		{
			ApplyCubeSprite();
		}
	}

	private void Crack()
	{
		alreadyCracked = true;
		// -1 matches no index, so every sprite is hidden.
		ApplyCubeSprite(-1);
		cubeModel.SetActiveRecursively(true);
		// Shrinking the collider rather than removing it makes further clicks practically miss.
		base.GetComponentInChildren<UnityEngine.BoxCollider>().size = new UnityEngine.Vector3(0.01f, 0.01f, 0.01f);
		if (CubeCracked != null)
		{
			CubeCracked();
		}
		UnityEngine.Object.Destroy(this.gameObject, 4f);
	}

	private void ApplyCubeSprite()
	{
		// The sprite index grows with clicks used. With 3 sprites and 5 clicks, 5 left gives -2,
		// clamped to 0; 1 left gives 2.
		int index = this.cubes.Length - clicksLeft;
		index = UnityEngine.Mathf.Clamp(index, 0, this.cubes.Length - 1);
		ApplyCubeSprite(index);
	}

	private void ApplyCubeSprite(int index)
	{
		for (int i = 0; i < this.cubes.Length; i++)
		{
			cubes[i].Hide(i != index);
		}
	}

	private void CreateIceCubeParticles()
	{
		UnityEngine.GameObject particles = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(iceCubeParticles);
		particles.transform.parent = transform;
		particles.transform.localPosition = new UnityEngine.Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f) + 3, -2f);
	}
}
