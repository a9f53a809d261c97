/*
 * Picks up a gem and flies it into a cave chest. TryToPickUp finds a chest with room, parents the
 * gem to it, plays effects and tweens the gem along a two-point path, then disables itself so that
 * later calls do nothing. GemPickedUp listeners hear of each pickup; GremlinLiftedUp fires only
 * through TriggerGremlinLiftedUp.
 */
using UnityEngine;

[RequireComponent(typeof(GemScript))]
public class GemPickUp : MonoBehaviour {

	public delegate void GemPickedUpHandler (GemPickUp me);
	public event GemPickedUpHandler GemPickedUp;
	public event GemPickedUpHandler GremlinLiftedUp;
	
	private Vector3[] path;
	public float speed = 1f;
	public Vector3 middlePoint = new Vector3(3f, 0, 3f);
	
	private void CollectToChest(GameObject chest) {
		path = new Vector3[2];
		// The first waypoint is the gem's position offset by middlePoint, by default 3 along x and
		// 3 along z.
		path[0] = new Vector3(
				transform.position.x + middlePoint.x, 
				transform.position.y + middlePoint.y, 
				transform.position.z + middlePoint.z
				);
		Vector3 randomPoint = chest.GetComponent<Area>().GetRandomPositionFromArea();
		path[1] = randomPoint;
		
		// The tween lasts 1/speed seconds, so speed 2 gives half a second; iTween calls
		// ChestCollected by name when it ends.
		iTween.MoveTo(gameObject, iTween.Hash("path", path,"time", ((float)1 / speed), "easetype", iTween.EaseType.easeOutQuart, "oncomplete", "ChestCollected"));			
	}
	
	public void TryToPickUp() {
		if (enabled) {
			GameObject chest = Managers.Objects.ChestManager.GetNotFullCaveChest();
			if (chest != null) {
				Managers.Audio.GemGathered.Play();
				animation.Play("gemScaleDown");
				// Gems the chest should not display are hidden half a second after pickup rather
				// than at once.
				if (!chest.GetComponent<Chest>().ShouldBeNextGemDisplayed()) {
					gameObject.GetComponent<GemScript>().DisableRenderer(0.5f);
				}
				gameObject.transform.parent = chest.transform;
				CollectToChest(chest);
				
				GameObject gemParticles = (GameObject)Instantiate(Managers.Prefabs.gemParticles, transform.position, Quaternion.identity);
				gemParticles.transform.parent = transform;
				
				enabled = false;
				GetComponent<GemScript>().DisableAnimation(1f);
				Managers.Objects.Achievements.GemsCollected ++;
				TriggerPickedUp();
				Managers.Objects.ChestManager.TriggerGemCountChanged();
				
				GameObject text = (GameObject)Instantiate(Managers.Prefabs.infoTextSmall, transform.position, Quaternion.identity);
				text.GetComponentInChildren<SpriteText>().Text = Languages.Instance.GetLocalizedString("+1gem");
			} else {
				// With every cave chest full, only a notice appears and the gem stays enabled for
				// another try.
				GameObject text = (GameObject)Instantiate(Managers.Prefabs.infoTextSmall, transform.position, Quaternion.identity);
				text.GetComponentInChildren<SpriteText>().Text = Languages.Instance.GetLocalizedString("chestsFull");
			}
		}		
	}
	
	private void ChestCollected() {
		ParticleEmitter particles = gameObject.GetComponentInChildren<ParticleEmitter>();
		particles.emit = false;
	}
	
	public void TriggerPickedUp() {
		if (GemPickedUp != null) {
			GemPickedUp(this);
		}
	}
	
	public void TriggerGremlinLiftedUp() {
		if (GremlinLiftedUp != null) {
			GremlinLiftedUp(this);
		}
	}
}
