/*
 * Base for hero controllers: subclasses implement RunAway and GoOnMission and call the protected
 * triggers to announce that a hero is running or has left. CreateHeroEssence may drop an essence
 * under the sweeping floor, moving it into the essence area if the hero stands outside it.
 */
using UnityEngine;

public abstract class AbstractHeroCoordinator : MonoBehaviour {
	public delegate void HeroHandler(AbstractHeroCoordinator me);
	public event HeroHandler HeroOnRun;
	public event HeroHandler HeroLeft;
			
	public GameObject heroEssencePrefab;
	public float essenceProbability = 1f;
	
	private bool isOnRun = false;
	
	public abstract void RunAway();
	public abstract void GoOnMission(WayPoint[] startingWaypoints);

	protected void TriggerHeroOnRun() {
		// Set before listeners run, so they already see IsOnRun as true; nothing here resets it.
		isOnRun = true;
		if (HeroOnRun != null) {
			HeroOnRun(this);
		}
	}
	
	protected void TriggerHeroLeft() {
		if (HeroLeft != null) {
			HeroLeft(this);
		}
	}
	
	public bool IsOnRun {
		get { return isOnRun; }
	}
	
	protected GameObject CreateHeroEssence() {
		GameObject essence = null;
		// Random.value lies in [0, 1], so the default of 1 always spawns; when nothing spawns, the
		// method returns null.
		if (Random.value <= essenceProbability) {
			essence = (GameObject)Instantiate(heroEssencePrefab);
			essence.transform.parent = Managers.Objects.SweepingFloor.transform;
			
			Vector3 position = transform.position;
			if (!IsPointInEssenceArea(position)) {
				position = GetNearestPointFromEssenceArea(position);
			}
			essence.transform.position = position;
		}
		return essence;
	}
	
	private bool IsPointInEssenceArea(Vector3 point) {
		Area area = Managers.Objects.HeroEssenceManager.GetComponent<Area>();
		return point.x >= area.GetLeftPoint().x && point.x <= area.GetRightPoint().x
				&& point.z >= area.GetBottomPoint().z && point.z <= area.GetTopPoint().z;
	}
	
	private Vector3 GetNearestPointFromEssenceArea(Vector3 position) {
		Area area = Managers.Objects.HeroEssenceManager.GetComponent<Area>();
		float x = position.x;
		float y = position.y;
		float z = position.z;
		
		// Clamps x and z separately and keeps y: for example, x = 12 in an area spanning 0 to 10
		// becomes 10.
		x = Mathf.Clamp(x, area.GetLeftPoint().x, area.GetRightPoint().x);
		z = Mathf.Clamp(z, area.GetBottomPoint().z, area.GetTopPoint().z);
		
		return new Vector3(x, y, z);
	}
}
