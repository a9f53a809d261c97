/*
 * Marks a point in the scene with a radius and hands out random positions within that radius,
 * either inside a sphere or flat on the XZ plane, and draws editor gizmos for it.
 */
using System;
using UnityEngine;

public class WayPoint : MonoBehaviour
{
	public Vector3 GetRandom3DPointLocal()
	{
		return UnityEngine.Random.insideUnitSphere * this.radius;
	}

	public Vector3 GetRandom3DPointGlobal()
	{
		return base.transform.position + this.GetRandom3DPointLocal();
	}

	public Vector3 GetRandomXZPointLocal()
	{
		// The circle's y becomes z, so the returned point has no height offset from the waypoint.
		Vector2 circlePoint = UnityEngine.Random.insideUnitCircle;
		return new Vector3(circlePoint.x, 0f, circlePoint.y) * this.radius;
	}

	public Vector3 GetRandomXZPointGlobal()
	{
		return base.transform.position + this.GetRandomXZPointLocal();
	}

	private void OnDrawGizmos()
	{
		Gizmos.DrawIcon(base.transform.position, "waypointIcon.png");
	}

	private void OnDrawGizmosSelected()
	{
		Gizmos.color = Color.yellow;
		Gizmos.DrawWireSphere(base.transform.position, this.radius);
	}

	public float radius = 1f;
}
