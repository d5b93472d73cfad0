// The example host: it plays the game on the stand-in engine from stubs/. It builds the scenes in
// code, in build order, reads commands from standard input, one a line (a, stick X Y, mouse X Y,
// wait S), and prints each scene that loads, each new text that Printer shows and the options.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Host
{
	static readonly Rewired.Player pad = Rewired.ReInput.players.GetPlayer (0);

	static TextWriter output;
	static TextMesh said;
	static TextMesh[] options;
	static string lastSaid, lastOptions;

	public static void Main ()
	{
		Start (Console.Out);
		string line;
		while ((line = Console.ReadLine ()) != null)
			Do (line);
	}

	/// <summary>
	/// Hands the scenes to the engine and asks for scene 0; the next frame builds it.
	/// </summary>
	public static void Start (TextWriter writer)
	{
		output = writer;
		string[] names = { "Splash", "Title", "Divining", "Room", "YouWin", "TryAgain" };
		Action[] builds = { Splash, Title, Divining, Room, PlayAgain, PlayAgain };
		Application.scenes = names.Select ((name, i) => (name, (Action)(() => {
			output.WriteLine ("scene " + name);
			builds [i] ();
		}))).ToArray ();
		Do ("stick 0 0");
		Application.LoadLevel (0);
	}

	public static void Do (string command)
	{
		string[] w = command.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		switch (w.Length == 0 ? "" : w [0]) {
		case "":
			break;
		case "a":
			pad.Set ("A", 1f);
			Frame ();
			pad.Set ("A", 0f);
			break;
		case "stick":
			pad.Set ("Horizontal", Number (w [1]));
			pad.Set ("Vertical", Number (w [2]));
			break;
		case "mouse":
			Input.mousePosition = new Vector3 (Number (w [1]), Number (w [2]), 0f);
			break;
		case "wait":
			for (int i = (int)Math.Round (Number (w [1]) / 0.02f); i > 0; i--)
				Frame ();
			break;
		default:
			output.WriteLine ("unknown command: " + command);
			break;
		}
	}

	static float Number (string text)
	{
		return float.Parse (text, CultureInfo.InvariantCulture);
	}

	static void Frame ()
	{
		Application.Frame ();
		if (said != null && said.text != lastSaid) {
			lastSaid = said.text;
			if (lastSaid != string.Empty)
				output.WriteLine (lastSaid.Replace ('\n', ' '));
		}
		string shown = options == null ? null : string.Join (" | ", options.Select (o => o.text));
		if (shown != lastOptions) {
			lastOptions = shown;
			if (!string.IsNullOrEmpty (options [0].text))
				output.WriteLine ("options: " + shown);
		}
	}

	/// <summary>
	/// A blank placeholder for art: a SpriteRenderer with no sprite.
	/// </summary>
	static GameObject Art (float x, float y)
	{
		var g = new GameObject ();
		g.transform.position = new Vector3 (x, y, 0f);
		g.AddComponent<SpriteRenderer> ();
		return g;
	}

	static void Splash ()
	{
		var logo = new GameObject ();
		logo.AddComponent<AudioSource> ();
		logo.AddComponent<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration> ().intensity = 1f;
		logo.AddComponent<GalraVexGames> ();
		var input = new GameObject ();
		input.AddComponent<InputManager> ();
		input.AddComponent<ddol> ();
	}

	static void Title ()
	{
		new GameObject ().AddComponent<PressStart> ();
		Art (-3f, 0f).AddComponent<Rotatron> ();
		Art (3f, 0f).AddComponent<Rostillation> ();
	}

	static void Divining ()
	{
		var cam = new GameObject ();
		cam.transform.position = new Vector3 (0f, 0f, -10f);
		cam.AddComponent<Camera> ();
		cam.AddComponent<Cutscene> ().hooks = new Transform[] { Hook (0f, 0f, 1f), Hook (12f, 4f, 2f), Hook (-8f, 6f, 0.5f) };
	}

	// The hook's z scale is its zoom.
	static Transform Hook (float x, float y, float zoom)
	{
		Transform t = new GameObject ().transform;
		t.position = new Vector3 (x, y, 0f);
		t.localScale = new Vector3 (1f, 1f, zoom);
		return t;
	}

	/// <summary>
	/// Where attendee c stands: in a row to the bear's right, 6 units apart, so that the bear
	/// enters one trigger at a time.
	/// </summary>
	public static float Spot (Character.chars c)
	{
		return 6f * ((int)c + 1);
	}

	static void Room ()
	{
		var bear = new GameObject ();
		bear.AddComponent<Rigidbody2D> ();
		bear.AddComponent<BoxCollider2D> ();
		bear.AddComponent<RudeBear> ();
		Art (0f, 0f).transform.parent = bear.transform;

		var main = new GameObject ();
		main.tag = "MainCamera";
		main.transform.position = new Vector3 (0f, 0f, -10f);
		main.AddComponent<Camera> ().orthographicSize = 8f;
		main.AddComponent<Camerapan> ();

		// The GUI camera stands far from the room. Its size of 5 over 600 pixels puts the options
		// at the screen points (400, 180), (400, 120) and (400, 60).
		var gui = new GameObject ();
		gui.transform.position = new Vector3 (1000f, 0f, -10f);
		gui.AddComponent<Camera> ();
		var printer = gui.AddComponent<Printer> ();
		printer.t1 = said = Text (gui, 0f, 3f);
		printer.t2 = Text (gui, 0.05f, 2.95f);
		printer.choice = options = new TextMesh[3];
		printer.choice2 = new TextMesh[3];
		for (int i = 0; i < 3; i++) {
			options [i] = Text (gui, 0f, -2f - i);
			options [i].gameObject.layer = 8;
			options [i].gameObject.AddComponent<BoxCollider2D> ().size = new Vector2 (10f, 0.8f);
			printer.choice2 [i] = Text (gui, 0.05f, -2.05f - i);
		}

		// Each attendee holds its Character, and TriggerMaker gives it the trigger child whose
		// CloseTrigger calls it. Justice has no lines and stays out.
		foreach (Character.chars c in Enum.GetValues (typeof (Character.chars))) {
			if (c == Character.chars.Justice)
				continue;
			GameObject attendee = Art (Spot (c), 0f);
			attendee.AddComponent<Character> ().characterType = c;
			attendee.AddComponent<TriggerMaker> ().go = true;
		}

		Art (0f, 5f).AddComponent<GoInvisible> ();
	}

	static TextMesh Text (GameObject gui, float x, float y)
	{
		var g = new GameObject ();
		g.transform.parent = gui.transform;
		g.transform.localPosition = new Vector3 (x, y, 10f);
		return g.AddComponent<TextMesh> ();
	}

	static void PlayAgain ()
	{
		new GameObject ().AddComponent<PressStart> ();
	}
}
