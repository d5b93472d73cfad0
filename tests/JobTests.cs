using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using chars = Character.chars;

// The engine stand-in is one static world, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// The jobs of shared/jobs.md, each played through the example host's scenes.
/// </summary>
public class JobTests
{
	readonly StringWriter log = new StringWriter ();

	/// <summary>
	/// Splitting on both CR and LF with empty entries removed gives one entry for each printed line
	/// on any platform.
	/// </summary>
	string[] Lines { get { return log.ToString ().Split (new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries); } }

	/// <summary>
	/// Enum.GetValues lists the values in numeric order, so attendees keeps that order with Mike
	/// and Justice left out.
	/// </summary>
	static readonly chars[] attendees = Enum.GetValues<chars> ().Where (c => c != chars.Mike && c != chars.Justice).ToArray ();

	void Run (params string[] commands)
	{
		foreach (string c in commands)
			Host.Do (c);
	}

	/// <summary>
	/// Checks before each frame and gives up after 3000 frames, 60 s of game time at 0.02 s a
	/// frame, then fails the fact if the condition is still false.
	/// </summary>
	void Until (Func<bool> done)
	{
		for (int i = 0; i < 3000 && !done (); i++)
			Run ("wait 0.02");
		Assert.True (done ());
	}

	static T Find<T> ()
	{
		// GameObject.all grows in creation order and a load drops every object not kept, so this
		// is the component on the newest live object that has one, or null.
		return GameObject.Every<T> ().LastOrDefault ();
	}

	// From the splash to the title.
	void Play ()
	{
		Host.Start (log);
		// One frame builds the splash, which then hands over to the title at level 1 on its own.
		Run ("wait 0.02");
		Until (() => Application.loadedLevel == 1);
	}

	// From the title through the three hooks into the room.
	void EnterRoom ()
	{
		// The first A leaves the title for the divining, the next two move the cutscene to the
		// second and third hooks, and the fourth loads the room at level 3; each wait is five
		// frames.
		Run ("a", "wait 0.1", "a", "wait 0.1", "a", "wait 0.1", "a", "wait 0.1");
		Assert.Equal (3, Application.loadedLevel);
	}

	// Steps the bear out of the way, then into c's trigger.
	void Visit (chars c)
	{
		// Triggers fire only on a new overlap, so the bear first steps out. At Spot - 3 its
		// default 1-wide box spans [Spot - 3.5, Spot - 2.5], clear of this 3-wide trigger at [Spot
		// - 1.5, Spot + 1.5] and of the previous attendee's trigger at [Spot - 7.5, Spot - 4.5].
		RudeBear.Bear.transform.position = new Vector3 (Host.Spot (c) - 3f, 0f, 0f);
		Run ("wait 0.02");
		RudeBear.Bear.transform.position = new Vector3 (Host.Spot (c), 0f, 0f);
		Run ("wait 0.02");
	}

	void MikeIntro ()
	{
		Visit (chars.Mike);
		// Character.currentState becomes 1 only once Mike's intro has played out.
		Until (() => Character.currentState == 1);
	}

	bool OptionsShown ()
	{
		return Lines.Last ().StartsWith ("options: ");
	}

	// Puts the mouse on the option that reads "Vote label!" and presses A.
	void Choose (string label)
	{
		// Substring(9) drops "options: ". The host puts option i at screen y 180 - 60i with x 400
		// in the middle, so "Vote One Room!" at index 1 gives "mouse 400 120".
		int i = Array.IndexOf (Lines.Last ().Substring (9).Split (" | "), "Vote " + label + "!");
		Assert.True (i >= 0);
		Run ("mouse 400 " + (180 - 60 * i), "a");
	}

	void Vote (chars c, string label)
	{
		Visit (c);
		Until (OptionsShown);
		Choose (label);
		Until (() => RudeBear.inputAllowed);
	}

	static string Good (chars c)
	{
		// Reads the private goodChoice by reflection from the one Character of type c; Single
		// throws if there is none or more than one.
		var field = typeof (Character).GetField ("goodChoice", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
		return (string)field.GetValue (GameObject.Every<Character> ().Single (ch => ch.characterType == c));
	}

	// A whole round: Mike's intro, every attendee in order, then Mike's own vote.
	void Round (Func<chars, string> pick, chars[] order)
	{
		Play ();
		EnterRoom ();
		MikeIntro ();
		foreach (chars c in order) {
			// VR offers no options, so a visit alone counts its vote, as Talks_follow_the_round
			// shows with totalVotes at 1.
			if (c == chars.VR) {
				Visit (c);
				Until (() => RudeBear.inputAllowed);
			} else {
				Vote (c, pick (c));
			}
		}
		Visit (chars.Mike);
		Until (OptionsShown);
		Choose (pick (chars.Mike));
	}

	static double Angle (Quaternion q)
	{
		// A turn of θ about z alone is (0, 0, sin θ/2, cos θ/2), so 2·atan2(z, w) gives θ in
		// degrees; for 90°, z = w = 0.707, atan2 is 45° and the result is 90.
		return 2.0 * Math.Atan2 (q.z, q.w) * 180.0 / Math.PI;
	}

	[Fact]
	public void Splash_fades_plays_its_sound_then_activates_the_title ()
	{
		Host.Start (log);
		Run ("wait 0.02");
		var vignette = Find<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration> ();
		var sound = Find<AudioSource> ();
		// After 0.7 s the vignette has faded and the sound has not started; by 0.9 s it plays
		// while the splash is still level 0.
		Run ("wait 0.7");
		Assert.True (vignette.intensity < 1e-3f);
		Assert.False (sound.isPlaying);
		Run ("wait 0.2");
		Assert.True (sound.isPlaying);
		Assert.Equal (0, Application.loadedLevel);
		Until (() => Application.loadedLevel == 1);
		Assert.True (vignette.intensity > 1e7f);
		// Nothing else is printed, because said and options stay null until the room is built.
		Assert.Equal (new[] { "scene Splash", "scene Title" }, Lines);
	}

	[Fact]
	public void A_in_the_title_loads_the_divining ()
	{
		Play ();
		Run ("a", "wait 0.1");
		Assert.Equal (new[] { "scene Splash", "scene Title", "scene Divining" }, Lines);
	}

	[Fact]
	public void Cutscene_eases_to_each_hook_then_loads_the_room ()
	{
		Play ();
		Run ("a", "wait 0.1");
		var cam = Find<Cutscene> ().GetComponent<Camera> ();
		Run ("a", "wait 3");
		Assert.Equal (12f, cam.transform.position.x, 1);
		Assert.Equal (4f, cam.transform.position.y, 1);
		Assert.Equal (-10f, cam.transform.position.z, 1);
		// The second hook's z scale of 2 doubles the default size of 5.
		Assert.Equal (10f, cam.orthographicSize, 1);
		Run ("a", "wait 0.1");
		Assert.Equal (2, Application.loadedLevel);
		Run ("a", "wait 0.1");
		Assert.Equal ("scene Room", Lines.Last ());
	}

	[Fact]
	public void Stick_walks_the_bear_until_a_talk_holds_it ()
	{
		Play ();
		EnterRoom ();
		Transform bear = RudeBear.Bear.transform;
		var body = bear.GetComponent<Rigidbody2D> ();
		Run ("stick -1 0", "wait 0.5");
		Assert.True (bear.position.x < -3f);
		// Under a held stick the speed settles at 13, and the diagonal check below shows the same.
		Assert.Equal (13f, body.velocity.magnitude, 0);
		Assert.True (bear.localScale.x > 0f);
		Assert.NotEqual (0f, bear.GetComponentInChildren<SpriteRenderer> ().transform.rotation.z);
		// The diagonal is clamped to the same push.
		Run ("stick -1 1", "wait 0.5");
		Assert.Equal (13f, body.velocity.magnitude, 0);
		Run ("stick 1 0", "wait 0.3");
		Assert.True (bear.localScale.x < 0f);
		Run ("stick 0 0", "wait 1");
		Assert.True (body.velocity.magnitude < 0.1f);
		// Walking right from 0, the bear meets Mike's trigger first, since Mike's intro opens with
		// this line; the wait then shows the talk keeps the bear still with the stick held.
		bear.position = Vector3.zero;
		Run ("stick 1 0");
		Until (() => Lines.Last () == "Hey, I'm Dave, I run Ludum Dare!");
		Run ("wait 1");
		Assert.True (body.velocity.magnitude < 0.1f);
	}

	[Fact]
	public void Talks_follow_the_round ()
	{
		Play ();
		EnterRoom ();
		// Before Mike's intro, an attendee says only a waiting line and the round stays at state
		// 0.
		Visit (chars.Twine);
		Until (() => RudeBear.inputAllowed);
		Assert.Equal ("I can't wait to express my tortured soul.", Lines.Last ());
		Assert.Equal (0, Character.currentState);

		MikeIntro ();
		Assert.Equal (new[] { "Hey, I'm Dave, I run Ludum Dare!", "I'm still working on the new website though.",
			"Oh shit, theme voting was supposed to start 3 days ago?",
			"Oh well. Can you go ask everyone in the room what theme they want?" }, Lines.TakeLast (4));

		Visit (chars.Mike);
		Until (() => RudeBear.inputAllowed);
		Assert.Equal ("You still need to collect more votes. The site is still broken.", Lines.Last ());

		Visit (chars.VR);
		Until (() => RudeBear.inputAllowed);
		Assert.Equal ("You can't convince me otherwise! VR will succeed and so will One Room!", Lines.Last ());
		Assert.Equal (1, Character.totalVotes);
		Assert.Equal (1, Character.votesForRoom);
		int said = Lines.Length;
		// A second visit to VR prints nothing in 3 s.
		Visit (chars.VR);
		Run ("wait 3");
		Assert.Equal (said, Lines.Length);

		Visit (chars.Gym);
		Until (OptionsShown);
		// SkipLast(1) leaves out the options line to reach the two spoken lines before it.
		Assert.Equal (new[] { "48 hours is too much work. I'm only jamming for 3.",
			"I need time to make gains. One Room seems like a quick theme!" }, Lines.SkipLast (1).TakeLast (2));
		Assert.Equal (new[] { "Vote Into the Unknown!", "Vote One Room!", "Vote Upgrade Yourself!" },
			Lines.Last ().Substring (9).Split (" | ").OrderBy (o => o, StringComparer.Ordinal));
	}

	[Fact]
	public void Mouse_and_A_vote_and_get_the_reply ()
	{
		Play ();
		EnterRoom ();
		MikeIntro ();
		Visit (chars.Youtuber);
		Until (OptionsShown);
		var choice = Find<Printer> ().choice;
		// Screen y 120 is world y -3 below the GUI camera, at 10/600 units a pixel, so the middle
		// option turns yellow.
		Run ("mouse 400 120", "wait 0.02");
		Assert.Equal (new[] { Color.white, Color.yellow, Color.white }, choice.Select (c => c.color));
		// Screen y 240 is local y -1, above the top option's box at [-2.4, -1.6], so A there
		// chooses nothing and no vote is counted.
		Run ("mouse 400 240", "a", "wait 0.1");
		Assert.Equal (new[] { Color.white, Color.white, Color.white }, choice.Select (c => c.color));
		Assert.True (OptionsShown ());
		Assert.Equal (0, Character.totalVotes);

		// Youtuber's good reply runs two lines.
		Choose ("Wait, are we the bad guys?");
		Until (() => RudeBear.inputAllowed);
		Assert.Equal (new[] { "Maybe I'm the bad guy? For trying to monetise the free work of developers?",
			"Maybe you're right. Go on, just put me down for that." }, Lines.TakeLast (2));
		// The Youtuber's vote goes to another theme, so votesForRoom stays 0.
		Assert.Equal (0, Character.votesForRoom);

		Vote (chars.Brexit, "One Room");
		Assert.Equal ("Yeah, Operation One Room! Nice digits, Kek wills it!", Lines.Last ());
		Vote (chars.Cloner, "Chain Reaction");
		// Cloner's reply turns Chain Reaction into a vote for One Room, giving 2 of 3 votes.
		Assert.Equal ("Chain Reaction? Nah, I wasn't here for LD10, I vote One Room.", Lines.Last ());
		Assert.Equal (3, Character.totalVotes);
		Assert.Equal (2, Character.votesForRoom);
	}

	[Fact]
	public void Good_choices_everywhere_tie_the_vote_and_win ()
	{
		// Reversed, the order starts with VR, since VR is the last of attendees.
		Round (Good, attendees.Reverse ().ToArray ());
		// Level 4 is YouWin.
		Until (() => Application.loadedLevel == 4);
		Assert.Equal (new[] { "Great! You got the votes! Hmm, now for my vote.",
			"Check my tweetpics! I'm thinking of voting for One Room!",
			"Yeah, okay, I love reusing old themes!", "And the winner.. with .. wait.. umm.",
			"Every.. theme.. got a vote.", "So I guess, like.. the theme is..", "Make whatever you want?",
			"And let no one ever think that they are tied down..", "To just.. one.. room.", "scene YouWin" },
			Lines.Where (l => !l.StartsWith ("options: ")).TakeLast (10));
		// The YouWin scene's PressStart takes A back to the divining.
		Run ("wait 0.5", "a", "wait 0.1");
		Assert.Equal ("scene Divining", Lines.Last ());
	}

	[Fact]
	public void VR_as_the_fifteenth_vote_opens_the_finale_and_One_Room_wins ()
	{
		Assert.Equal (chars.VR, attendees.Last ());
		Round (c => "One Room", attendees);
		// Level 5 is TryAgain.
		Until (() => Application.loadedLevel == 5);
		Assert.Equal (new[] { "Great! You got the votes! Hmm, now for my vote.",
			"Check my tweetpics! I'm thinking of voting for One Room!",
			"Well if you want it I guess I should do that!", "And the winner.. with 16 votes.. is..",
			"ONE ROOOOOOOOOOOOOOM!", "scene TryAgain" },
			Lines.Where (l => !l.StartsWith ("options: ")).TakeLast (6));
		Run ("wait 0.5", "a", "wait 0.1");
		Assert.Equal ("scene Divining", Lines.Last ());
	}

	[Fact]
	public void Camera_zooms_on_the_bear_while_a_talk_runs ()
	{
		Play ();
		EnterRoom ();
		Camera cam = Camera.main;
		Visit (chars.Mike);
		Run ("wait 2");
		Assert.Equal (Host.Spot (chars.Mike), cam.transform.position.x, 0);
		// Camerapan halves the room camera's starting size of 8 and centres on the bear at Mike's
		// spot.
		Assert.Equal (4f, cam.orthographicSize, 1);
		Assert.Equal (-10f, cam.transform.position.z, 1);
		Until (() => Character.currentState == 1);
		Run ("wait 4");
		// After the talk, the camera eases back to x 0 and size 8.
		Assert.Equal (0f, cam.transform.position.x, 1);
		Assert.Equal (8f, cam.orthographicSize, 1);
	}

	[Fact]
	public void Decorations_turn_rock_and_hide ()
	{
		Play ();
		Transform turn = Find<Rotatron> ().transform, rock = Find<Rostillation> ().transform;
		double before = Angle (turn.rotation), most = 0, small = 2, big = 0;
		for (int i = 0; i < 84; i++) {
			Run ("wait 0.02");
			most = Math.Max (most, Math.Abs (Angle (rock.rotation)));
			small = Math.Min (small, rock.localScale.x);
			big = Math.Max (big, rock.localScale.x);
		}
		// Rotatron turns -0.8° a frame: 84 frames give -67.2°.
		Assert.Equal (-0.8 * 84, Angle (turn.rotation) - before, 2);
		// Over the 84 frames Rostillation rocks to 8° at most and its x scale swings between 0.9
		// and 1.1.
		Assert.Equal (8.0, most, 1);
		Assert.Equal (0.9, small, 2);
		Assert.Equal (1.1, big, 2);

		EnterRoom ();
		Run ("wait 0.02");
		Assert.False (Find<GoInvisible> ().GetComponent<SpriteRenderer> ().enabled);
	}

	[Fact]
	public void TriggerMaker_adds_a_trigger_child_that_starts_the_talk_and_removes_itself ()
	{
		Play ();
		EnterRoom ();
		Transform owner = GameObject.Every<Character> ().Single (ch => ch.characterType == chars.Mike).transform;
		// Mike's only child is the trigger that TriggerMaker made.
		GameObject child = GameObject.all.Single (g => g.transform.parent == owner);
		var box = child.GetComponent<BoxCollider2D> ();
		Assert.True (box.isTrigger);
		// The trigger is 3 × 3 and raised 1 unit above its owner.
		Assert.Equal ((3f, 3f, 0f, 1f), (box.size.x, box.size.y, box.offset.x, box.offset.y));
		Assert.NotNull (child.GetComponent<CloseTrigger> ());
		// TriggerMaker has removed itself from the owner.
		Assert.Null (owner.GetComponent<TriggerMaker> ());
		// The child holds no Character; its CloseTrigger starts the talk of the attendee it stands on.
		Assert.Null (child.GetComponent<Character> ());
		MikeIntro ();
	}

	[Fact]
	public void Input_object_lives_through_every_load ()
	{
		Play ();
		var input = Find<InputManager> ();
		EnterRoom ();
		// Load keeps only objects marked as kept, so the input object stays in GameObject.all
		// through three loads while the splash's GalraVexGames is gone.
		Assert.Contains (input.gameObject, GameObject.all);
		Assert.Null (Find<GalraVexGames> ());
		Assert.Same (Rewired.ReInput.players.GetPlayer (0), InputManager.Input);
	}
}
