/*
 * Forwards the bear's entry into this trigger to the parent Character's ProcessTrigger.
 */
using UnityEngine;

public class CloseTrigger : MonoBehaviour
{

	void OnTriggerEnter2D(Collider2D RB)
	{
		if (RB.gameObject == RudeBear.Bear.gameObject) {
			GetComponentInParent<Character>().ProcessTrigger ();
		}
	}
	
}
