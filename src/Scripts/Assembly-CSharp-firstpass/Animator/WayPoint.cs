using System;
using UnityEngine;

public class WayPoint : MonoBehaviour
{
	public Vector3 GetRandom3DPointLocal()
	{
		Vector3 normalized = UnityEngine.Random.insideUnitSphere;
		return normalized * this.radius;
	}

	public Vector3 GetRandom3DPointGlobal()
	{
		return base.transform.position + this.GetRandom3DPointLocal();
	}

	public Vector3 GetRandomXZPointLocal()
	{
		Vector2 normalized = UnityEngine.Random.insideUnitCircle;
		Vector3 b = new Vector3(normalized.x, 0f, normalized.y);
		return b * this.radius;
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
