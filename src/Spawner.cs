/*
 * Holds only an inspector reference to a GameObject, with no behavior of its own.
 */
using UnityEngine;

public class Spawner : MonoBehaviour
{
	public GameObject RewiredSpawn;
}
