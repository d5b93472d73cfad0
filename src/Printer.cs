/*
 * Single-instance text display: Print writes the same text to two text meshes, and Options fills
 * three clickable choices, the good and bad themes plus One Room, in random order. While options
 * are up, Update highlights the one under the mouse and, on A, passes its label back to the stored
 * Character's ProcessVote before hiding them.
 */
using UnityEngine;

public class Printer : MonoBehaviour
{

	static Printer instance;

	public TextMesh t1, t2;
	public TextMesh[] choice;
	public TextMesh[] choice2;

	Camera gui;

	static bool TimeForThis;
	static Character currentChar;

	void Start()
	{
		instance = this;
		QuitOptions ();
		Blank ();

		gui = GetComponent<Camera> ();
	}

	public static void Blank()
	{
		Print (string.Empty);
	}

	/// <summary>
	/// Fisher–Yates shuffle in place; integer Random.Range excludes its upper bound, so r runs from
	/// i to Length - 1.
	/// </summary>
	static string[] Shuffle (string[] texts)
	{
		for(int i = 0; i < texts.Length; i++){
			string tmp = texts[i];
			int r = Random.Range(i, texts.Length);
			texts[i] = texts[r];
			texts[r] = tmp;
		}
		return texts;
	}

	public static void Options(Character me, string good, string bad)
	{
		string[] temp = Shuffle (new string[3] {
			good,
			bad,
			"One Room"
		});
		
		currentChar = me;

		for(int i = 0; i < 3; i++){
			instance.choice[i].text = "Vote " + temp [i] + "!";
			instance.choice2[i].text = instance.choice[i].text;
			instance.choice[i].GetComponent<BoxCollider2D>().enabled = true;
		}

		TimeForThis = true;
	}

	public void QuitOptions()
	{
		for (int i = 0; i < 3; i++) {
			instance.choice [i].text = string.Empty;
			instance.choice2[i].text = string.Empty;
			instance.choice[i].GetComponent<BoxCollider2D> ().enabled = false;
		}
	}

	public static void Print(string text)
	{

		instance.t1.text = text;
		instance.t2.text = text;
	}

	void Update()
	{
		if (TimeForThis) {
			// Casts from the mouse point along the GUI camera's forward and hits only layer 8, so
			// choice colliders are found only on that layer.
			RaycastHit2D cBox = Physics2D.Raycast (gui.ScreenToWorldPoint (Input.mousePosition) + new Vector3 (0, 0, -1),
				                   gui.transform.forward, 100f, 1 << 8);
			for (int i = 0; i < 3; i++) {
				if (cBox.collider == null) {
					instance.choice [i].color = Color.white;
				} else {
					instance.choice [i].color = (instance.choice [i].gameObject == cBox.collider.gameObject) ? Color.yellow : Color.white;
				}
			}

			if (InputManager.Input.GetButtonDown("A") && cBox.collider != null) {
				TimeForThis = false;
				currentChar.ProcessVote (cBox.collider.GetComponent<TextMesh>().text);
				QuitOptions ();
			}
		}
	}
}
