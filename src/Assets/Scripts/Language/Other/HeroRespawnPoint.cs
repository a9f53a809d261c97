/// <summary>
/// Holds a hero's starting waypoints and draws a respawn icon for it in the editor view.
/// </summary>
public class HeroRespawnPoint : UnityEngine.MonoBehaviour
{
	public WayPoint[] startingWaypoints;

	private void OnDrawGizmos()
	{
		UnityEngine.Gizmos.DrawIcon(transform.position, "heroRespawnGizmo.png");
	}
}
