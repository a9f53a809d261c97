/*
 * Keeps its object alive across scene loads, from Awake onward.
 */
using UnityEngine;

public class DontDestroyObject : MonoBehaviour
{
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
}
