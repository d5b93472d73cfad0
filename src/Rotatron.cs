using UnityEngine;

public class Rotatron : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	}
	
	void FixedUpdate ()
	{
		// Fixed -0.8 degrees about z per fixed step gives a steady clockwise-looking turn.
		transform.Rotate(new Vector3(0.0f, 0.0f, -0.8f));
	}
}
