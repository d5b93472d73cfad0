/*
 * Moves the player bear with physics and animates its sprite; the static inputAllowed flag,
 * cleared by Character during dialogue, stops the movement force while drag brings the body to
 * rest.
 */
using UnityEngine;

public class RudeBear : MonoBehaviour
{
	private const float moveForce = 130f;
	private const float drag = 10f;

	Rigidbody2D r;

	byte stopTimer;
	float walkCounter;
	bool aWasDown;
	public static bool inputAllowed;

	public static RudeBear Bear;

	void Awake()
	{
		Bear = this;
		inputAllowed = true;
	}

	// Use this for initialization
	void Start ()
	{
		r = GetComponent<Rigidbody2D> ();
		stopTimer = 0;
		r.drag = drag;
		s = GetComponentInChildren<SpriteRenderer>();
	}

	bool InputAllowed()
	{
		return inputAllowed;
	}
	
	void FixedUpdate ()
	{
		// Movement

		var x = InputManager.Input.GetAxisRaw ("Horizontal");
		var y = InputManager.Input.GetAxisRaw ("Vertical");

		// Dividing by 0.9 makes 90% deflection full speed; Min caps only the positive side, so a
		// -1 axis gives -1.11, which the magnitude check below normalizes back to length 1.
		var movement = new Vector2 (Mathf.Min(1, x/0.9f) , Mathf.Min(1, y/0.9f));
		if (movement.magnitude > 1) {
			movement = movement.normalized;
		}
		if (InputAllowed ())
		{
			// Scaling by mass keeps the acceleration the same whatever mass the Rigidbody2D has.
			var extraForce = r.mass * movement * moveForce;
			r.AddForce (extraForce);
		}



		AnimateSprite ();
	}

	SpriteRenderer s;

	void AnimateSprite()
	{
		bool doWalk = true;

		if (r.velocity.magnitude < 0.1f) {
			doWalk = false;
			// After 5 slow steps the walk cycle restarts from zero.
			stopTimer++;
			if(stopTimer >= 5){
				walkCounter = 0;
			}
		} else {
			stopTimer = 0;
		}

		if (doWalk) {
			var x = InputManager.Input.GetAxisRaw ("Horizontal");

			if (Mathf.Abs (r.velocity.x) > 0.8f) {
				// Flips only when the facing disagrees with travel and the stick agrees or is
				// centred; moving right leaves a negative x scale.
				if ((r.velocity.x > 0) != (transform.localScale.x < 0)) {
					if ((r.velocity.x > 0) == (x > 0) || Mathf.Abs (x) < 0.1f)
						transform.localScale = new Vector3 (-transform.localScale.x, transform.localScale.y, transform.localScale.z);
				}
			}

			walkCounter += r.velocity.magnitude / moveForce;
		}

		// The sprite tilts up to 18 degrees, eased 20% toward the target each step.
		float rotation = 18f * Mathf.Sin (walkCounter * Mathf.PI * 1.2f);
		Quaternion q = Quaternion.Euler (0, 0, rotation);
		float amt = 0.2f;

		s.transform.rotation = Quaternion.Slerp (s.transform.rotation, q, amt);

		if (InputManager.Input.GetAxisRaw ("A") > 0.1f) {
			aWasDown = true;
		} else {
			aWasDown = false;
		}
	}


}
