/*
 * Caches Rewired's first player in a static field, read by the other scripts for input.
 */
using UnityEngine;
using Rewired;

public class InputManager : MonoBehaviour
{

	public static Rewired.Player Input;

	void Awake ()
	{
		Input = Rewired.ReInput.players.GetPlayer (0);
	}
}
