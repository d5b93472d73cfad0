/*
 * Wobbles the object: rotation swings ±8° at 0.6 Hz, scale pulses 0.9 to 1.1 at twice that rate.
 */
using UnityEngine;

public class Rostillation : MonoBehaviour
{
	void FixedUpdate()
	{
		float freq = 0.6f;
		transform.rotation = Quaternion.Euler (0, 0, 8f * Mathf.Sin (Time.time * 2f * Mathf.PI * freq));
		float scale = 1f + 0.1f * Mathf.Sin (Time.time * freq * 4f * Mathf.PI);
		transform.localScale = new Vector3 (scale, scale, 1);
	}
}
