/*
 * Empty MonoBehaviour base type for tutorial components, with no members of its own.
 */
using UnityEngine;

public abstract class AbstractTutorial : MonoBehaviour
{
}
