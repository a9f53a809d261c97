/*
 * Describes a rectangle sized sizeU by sizeV, spanned by axisU and axisV around center in local
 * space, and converts its points to world space. It gives random points inside it, the midpoints
 * of its edges, and an editor outline.
 */
using UnityEngine;

public class Area : MonoBehaviour {

	public Vector3 axisU = new Vector3(1, 0, 0);
	public Vector3 axisV = new Vector3(0, 1, 0);

	public float sizeU = 1;
	public float sizeV = 1;

	public Vector3 center = Vector3.zero;
	
	public Vector3 GetRandomPositionFromArea () {
		// Example: sizeU 4 gives u in the range -2 to 2.
		float u = Random.Range(-sizeU/2, sizeU/2);
		float v = Random.Range(-sizeV/2, sizeV/2);
		
		return GetPointOfSize(u, v);
	}
	
	/// <summary>
	/// The point is axisU*u + axisV*v + center, then TransformPoint applies the object's position,
	/// rotation and scale. The axes are not normalized, so their lengths scale the rectangle too.
	/// </summary>
	private Vector3 GetPointOfSize (float u, float v) {
		Vector3 uvec = axisU * u;
		Vector3 vvec = axisV * v;
		
		Vector3 returnVec = uvec + vvec;
		
		returnVec += center;
	
		return transform.TransformPoint(returnVec);
	}
	
	void OnDrawGizmos() {
		Gizmos.color = Color.green;
		Vector3 topLeft = GetPointOfSize(-sizeU/2, sizeV/2);
		Vector3 topRight = GetPointOfSize(sizeU/2, sizeV/2);
		Vector3 bottomLeft = GetPointOfSize(-sizeU/2, -sizeV/2);
		Vector3 bottomRight = GetPointOfSize(sizeU/2, -sizeV/2);
		Gizmos.DrawLine(topLeft, topRight);
		Gizmos.DrawLine(bottomLeft, bottomRight);
		Gizmos.DrawLine(topLeft, bottomLeft);
		Gizmos.DrawLine(topRight, bottomRight);
		Gizmos.DrawIcon(transform.position, "areaIcon.png");
	}
	
	public Vector3 GetLeftPoint() {
		return GetPointOfSize(-sizeU/2, 0);
	}
	
	public Vector3 GetRightPoint() {
		return GetPointOfSize(sizeU/2, 0);
	}
	
	public Vector3 GetTopPoint() {
		return GetPointOfSize(0, sizeV/2);
	}
	
	public Vector3 GetBottomPoint() {
		return GetPointOfSize(0, -sizeV/2);
	}	
}
