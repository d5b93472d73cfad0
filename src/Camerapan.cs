using UnityEngine;

/// <summary>
/// The main camera's pan. While zoomIn is set the camera eases toward the bear and half its starting
/// size; when it is cleared it eases back to where it started.
/// </summary>
public class Camerapan : MonoBehaviour
{

	public bool zoomIn;

	Camera c;

	Vector3 start;

	float size;

	void Start ()
	{
		c = GetComponent<Camera> ();
		start = transform.position;
		size = c.orthographicSize;
	}

	void Update ()
	{
		Vector3 pos = start;
		float scale = 1f;
		if (zoomIn) {
			pos = RudeBear.Bear.transform.position;
			pos.z = start.z;
			scale = 0.5f;
		}

		// Eases as Cutscene does: 5% of the way each frame, and 6% of the size.
		transform.position += (pos - transform.position) * 0.05f;
		c.orthographicSize += (size * scale - c.orthographicSize) * 0.06f;
	}
}
