/*
 * Shows the remaining medicament count as text such as "3x" in a child TextMesh, updated on each
 * assignment.
 */
using UnityEngine;

public class SickIcon : MonoBehaviour
{
	int medicamentsLeft = 0;
	
	public int MedicamentsLeft
	{
		get { return medicamentsLeft; }
		set {medicamentsLeft = value;
			GetComponentInChildren<TextMesh>().text=medicamentsLeft+"x";}
	}
	
}
