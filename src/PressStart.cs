using UnityEngine;

public class PressStart : MonoBehaviour
{
	bool done;

	// Use this for initialization
	void Start ()
	{
		done = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Keeps a second press from loading the scene again while it loads.
		if (done)
			return;

		if (InputManager.Input.GetButtonDown("A")) {
			done = true;
			Application.LoadLevel ("Divining");
		}
	}
}
