/*
 * Editor helper: ticking go builds a child with a 3×3 trigger collider one unit up and a
 * CloseTrigger, then removes this component.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TriggerMaker : MonoBehaviour
{
	public bool go;
	// Update is called once per frame
	void Update ()
	{
		if (go) {
			go = false;
			GameObject g = new GameObject ();
			g.transform.parent = transform;
			g.transform.localPosition = Vector3.zero;
			BoxCollider2D b = g.AddComponent <BoxCollider2D>();
			b.isTrigger = true;
			b.size = new Vector2 (3f, 3f);
			b.offset = new Vector2 (0, 1f);
			g.AddComponent<CloseTrigger> ();
			DestroyImmediate (this);
		}
	}
}
