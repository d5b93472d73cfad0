/*
 * Keeps this GameObject alive across scene loads.
 */
using UnityEngine;

public class ddol : MonoBehaviour
{

	void Awake()
	{
		DontDestroyOnLoad (gameObject);
	}
	
}
