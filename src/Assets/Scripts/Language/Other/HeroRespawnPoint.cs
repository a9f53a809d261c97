public class HeroRespawnPoint : UnityEngine.MonoBehaviour
{
	public WayPoint[] startingWaypoints;

	public HeroRespawnPoint()
	{
	}

	private void OnDrawGizmos()
	{
		UnityEngine.Gizmos.DrawIcon(transform.position, "heroRespawnGizmo.png");
	}
}
