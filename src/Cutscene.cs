/*
 * Camera that eases toward a sequence of hook transforms, advancing one hook on each A press; a
 * hook's local z scale times 5 sets the orthographic size, and pressing past the last hook loads
 * the next scene by build index.
 */
using UnityEngine;

public class Cutscene : MonoBehaviour
{

	int currentHook;
	Camera c;

	public Transform[] hooks;

	Vector3 pos;

	float scale;

	// Use this for initialization
	void Start ()
	{
		pos = transform.position;
		currentHook = 0;
		scale = 1f;
		c = GetComponent<Camera> ();

	}
	
	// Update is called once per frame
	void Update ()
	{

		transform.position += (pos - transform.position) * 0.05f;
		c.orthographicSize += (5f * scale - c.orthographicSize) * 0.06f;
		if (currentHook == -1)
			return;

		if (InputManager.Input.GetButtonDown("A")) {
			StopAllCoroutines ();
			currentHook++;

			if (currentHook >= hooks.Length) {
				currentHook = -1;
				Application.LoadLevel (Application.loadedLevel + 1);
			} else {
				pos = hooks [currentHook].position;
				pos.z = transform.position.z;
				scale = hooks [currentHook].localScale.z;
			}

		}

	}
}
