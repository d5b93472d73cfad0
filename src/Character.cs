/*
 * Runs one convention attendee's dialogue and theme vote, with static fields sharing the round's
 * progress across all attendees. The bear's trigger entry calls ProcessTrigger, which picks a
 * conversation by currentState: the host's intro in state 0 opens voting (state 1); in state 1 an
 * attendee speaks its pre-vote lines and hands three options to Printer, whose pick returns
 * through ProcessVote to choose a reply and count the vote; the fifteenth vote sets state 2, after
 * which the host's own vote leads to Finale, which loads a win or retry scene. Coroutines pace the
 * lines while RudeBear.inputAllowed is cleared, and possible blocks re-entry until each exchange
 * ends.
 */
using UnityEngine;
using System.Collections;

public class Character : MonoBehaviour
{
	/// <summary>
	/// Per-attendee gate: ProcessTrigger clears it when an exchange starts and whichever branch or
	/// coroutine ends the exchange sets it back, so walking in again mid-conversation does nothing.
	/// </summary>
	bool possible;
	/// <summary>
	/// Static, so every attendee sees the same phase; besides 0 to 2, KasprEnd sets 3, which
	/// ProcessTrigger ignores for everyone.
	/// </summary>
	public static byte currentState;
	/// <summary>
	/// Counts votes from all attendees; the round ends only on the exact value 15, so the host's
	/// vote afterwards takes it to 16 without re-triggering the change of state.
	/// </summary>
	public static int totalVotes;
	/// <summary>
	/// Raised by every vote that is not the good choice, bad choice included, and by the VR
	/// attendee's automatic vote; Finale compares it with 1.
	/// </summary>
	public static int votesForRoom;
	/// <summary>
	/// Set as soon as the options appear, before a pick is made, so walking back into this attendee
	/// during voting does not offer a second ballot.
	/// </summary>
	bool alreadyVoted;

	/// <summary>
	/// Option labels; Printer shows them as "Vote X!" and ProcessVote compares the returned text in
	/// the same format, so the match must be exact. Both stay null for VR, which never calls
	/// Options.
	/// </summary>
	string goodChoice;
	string badChoice;

	/// <summary>
	/// Chosen in the inspector; it selects the lines in AssignWords, the value of pre, and the
	/// special host, VR and Youtuber paths.
	/// </summary>
	public chars characterType;

	public enum chars : byte
	{
		Mike,
		SceneManager,
		Gym,
		Crimson,
		PlayMaker,
		Twine,
		Youtuber,
		Javascript,
		SpaceGame,
		Justice,
		Tijmen,
		Brexit,
		Mobile,
		MeMeMe,
		Cloner,
		Teacher,
		VR
	}

	/// <summary>
	/// Index of the reply to a One Room vote; the lines before it are spoken before the options
	/// show. 2 by default, 3 for attendees that have an extra line.
	/// </summary>
	int pre;

	/// <summary>
	/// The host's array has its own layout: 0 to 3 intro, 4 reminder, 5 and 6 final rant, 7 to 9
	/// replies.
	/// </summary>
	string[] words;

	Coroutine current;

	/// <summary>
	/// Every attendee resets the shared statics in its own Start, so a freshly loaded scene begins
	/// at state 0 with no votes.
	/// </summary>
	void Start()
	{
		AssignWords ();
		AssignPre ();
		possible = true;
		currentState = 0;
		alreadyVoted = false;
		votesForRoom = 0;
		totalVotes = 0;
	}

	void AssignPre()
	{
		pre = 2;
		// These six types have two pre-vote lines, so each reply sits one index later; for example
		// Crimson's good reply is words[3 + 2] = words[5].
		if (characterType == chars.Tijmen || characterType == chars.SpaceGame || characterType == chars.Crimson || characterType == chars.Gym || characterType == chars.Javascript || characterType == chars.SceneManager) {
			pre++;
		}
	}

	/// <summary>
	/// Sets the lines each attendee speaks. Index 0 is the greeting, then the pre-vote lines up to
	/// pre-1, then the replies: pre after a One Room vote, pre+1 after a bad one and pre+2 after a
	/// good one. For example, with pre = 2 a good vote shows words[4].
	/// </summary>
	void AssignWords()
	{
		switch (characterType) {

		case chars.Brexit:
			goodChoice = "Leave something behind";
			badChoice = "Wait, are we the bad guys?";
			words = new string[] { "I voted for Brexit and\nI can't wait to vote on this!",
				"Redpill me on themes,\nOne Room looks best desu sempai.",
				"Yeah, Operation One Room!\nNice digits, Kek wills it!",
				"CTR shill detected, autosage.\nVote One Room! Viva Le Pen!",
				"lol, yeah like Brexit? We can\nmake an EU game, praise Kek."
			};
			break;

		case chars.Cloner:
			goodChoice = "Underground";
			badChoice = "Chain Reaction";
			words = new string[] { "I've been jamming since Ludum\nDare 28! I can't wait!",
				"Wow, One Room? I can just remake\nmy Entire Game On One Screen game!",
				"Yeah that theme was the best!\nThere was Birdsong, and uhh.. umm..",
				"Chain Reaction? Nah, I wasn't here\nfor LD10, I vote One Room.",
				"Underground? Cool! I'll remake\nmy Beneath the Surface game!"
			};
			break;

		case chars.Crimson:
			goodChoice = "Isolation";
			badChoice = "Upgrade Yourself";
			words = new string[] { "I can't wait to make some clones!",
				"Hmm.. I'm thinking about\ncloning The Crimson Room!",
				"You know, in a room, trying\nto escape! One Room works!",
				"Yeah, or I might even\ndo the Viridian Room!",
				"Have you even played\nThe Crimson Room? One Room it is.",
				"Oh yeah, Crimson Room is all about isolation!"
			};
			break;

		case chars.Gym:
			goodChoice = "Upgrade Yourself";
			badChoice = "Into the Unknown";
			words = new string[] { "I'm going to the gym later but\nfirst I'll do a little jamming!",
				"48 hours is too much work.\nI'm only jamming for 3.",
				"I need time to make gains.\nOne Room seems like a quick theme!",
				"Awesome. I always work out\nin one room anyway!",
				"Nah bro, that theme sucks.\nI'm voting One Room!",
				"Oh yeah, Upgrade Yourself?\nI can make a game about lifting!"
			};
			break;

		case chars.Javascript:
			goodChoice = "Into the Unknown";
			badChoice = "Chain Reaction";
			words = new string[] { "Man this Javascript textbook is so heavy,\nmaybe I should use Game Maker",
				"I haven't read up to \"Chapter 3: Doors\"\nin my game design textbook yet",
				"Maybe I should just vote One Room\nand avoid learning doors altogether",
				"Yeah doors are tough stuff,\nthey can just be textures.",
				"Nah that won't help my door\nproblem. One Room it is!",
				"Into the Unknown? Yeah! I guess\na new problem is just a new challenge!"
			};
			break;

		case chars.MeMeMe:
			goodChoice = "Save yourself, not the world";
			badChoice = "Small world";
			words = new string[] { "I'm probably not even going to\nfinish the jam, but I'm important.",
				"Yeah I'm not even entering but I feel\nlike my contribution is valuable. One Room!",
				"Yeah I knew my choice was the best.",
				"Nah that isn't interesting\nto me, so One Room it is.",
				"Save myself? Well I am the important\none, so that makes sense! Okay!"
			};
			break;

		case chars.Mike:
			goodChoice = "Chain Reaction";
			badChoice = "Nothing is permanent";
			words = new string[] { "Hey, I'm Dave, I run Ludum Dare!",
				"I'm still working on the new website though.",
				"Oh shit, theme voting was\nsupposed to start 3 days ago?",
				"Oh well. Can you go ask everyone\nin the room what theme they want?",
				"You still need to collect more votes.\nThe site is still broken.",
				"Great! You got the votes! Hmm, now for my vote.",
				"Check my tweetpics! I'm\nthinking of voting for One Room!",
				"Well if you want it\nI guess I should do that!",
				"Nah I voted against that in Round 1,\ndidn't you read my tweets?",
				"Yeah, okay, I love reusing old themes!"
			};
			break;

		case chars.Mobile:
			goodChoice = "Running Out Of Space";
			badChoice = "Control the Environment, Not the Characters";
			words = new string[] { "I just downloaded my Android\nSDK and I'm ready!",
				"I only make mobile games so I can barely\nfit anything on screen! One Room!",
				"Great, I might even do a Windows Phone port!",
				"Nah that sounds too complex for\nmobile. One Room it is!",
				"Yeah, I'm always running out of space!\nI can do that Bomberman mechanic!"
			};
			break;

		case chars.PlayMaker:
			goodChoice = "Control the Environment, Not the Characters";
			badChoice = "Leave something behind";
			words = new string[] { "Can't wait for the jam!\nJust downloaded Playmaker!",
				"Hrm, I can't get the camera to move in\nPlaymaker. I should vote One Room.",
				"Yeah that sounds easiest.",
				"I can't just leave the player off\nscreen! Put me down for One Room!",
				"Yeah I guess if we move the environment\nthe camera can stay still!"
			};
			break;

		case chars.SceneManager:
			goodChoice = "Small World";
			badChoice = "Salvage And Repair";
			words = new string[] { "Ready to jam! Just\nupdated from Unity 5.2!",
				"Unity's new Scene Manager\nis so difficult.",
				"Maybe I should vote One Room?\nThen I wouldn't have to change scene.",
				"Great, no need to load scenes!",
				"Nah that's dumb,\nI'm voting One Room.",
				"Yeah, cool, if it's small\nI won't have to change scene!"
			};
			break;

		case chars.SpaceGame:
			goodChoice = "Salvage and Repair";
			badChoice = "Running Out of Space";
			words = new string[] { "I hope everyone's building their\ngame to Linux, I hate Windows.",
				"Hmm, I only make tower defense\nresource management space games",
				"I guess I can just stick a Room\naround my tower defense game though!",
				"Great! I'll call it..\nSpace.. Tactic.. Room.",
				"No, not OUT of space, IN space,\nit's tower defense! One Room!",
				"Oh yeah, Salvage and repair,\nthat's tower defense alright!"
			};
			break;

		case chars.Teacher:
			goodChoice = "Simplicity";
			badChoice = "Only 5 Minutes";
			words = new string[] { "Glad you could make it to the jam!\nYou're our best student!",
				"One Room would be a great theme!\nThat's something everyone can enjoy!",
				"Great, having never jammed before\nI think that's a great idea!",
				"No, that's too complicated for\nthe students! One Room it is!",
				"Oh, indeed! Simplicity is all inclusive!"
			};
			break;

		case chars.Tijmen:
			goodChoice = "Only 5 Minutes";
			badChoice = "Simplicity";
			words = new string[] { "Oh hey, I'm Bram Vos, I'm\nthe coolest person in this room.\nThey paid me to be here.",
				"I'm going to vote something\nthat I can turn into a sex game.",
				"One Room would work!\nPretty sexy right?",
				"Cool, I'll make a game about\nmy imaginary robot friend!",
				"That ain't sexy.\nI vote One Room!",
				"Only 5 Minutes? Actually yeah\nthat sounds pretty accurate to me!"
			};
			break;

		case chars.Twine:
			goodChoice = "Nothing is Permanent";
			badChoice = "Into the Unknown";
			words = new string[] { "I can't wait to express my tortured soul.",
				"I'm making a Twine game about my life\nas a gamedev! One Room sounds great!",
				"Great. Think of all the\nthings you can do in a room!",
				"Nah, that doesn't speak to\nme. One Room works.",
				"Nothing is permanent? Yeah,\nhappiness is fleeting. I can't wait."
			};
			break;

		// Only a greeting and the two lines VRDev reads; no choices are set because this attendee
		// never shows options.
		case chars.VR:
			words = new string[] { "Can't wait to implement my\nLeap Motion controls!",
				"I'm making a game in One Room, b.. but\nn.. not because VR makes people sick!!",
				"You can't convince me otherwise!\nVR will succeed and so will One Room!"
			};
			break;

		// Six lines with pre 2: the good reply spans words[4] and words[5], which FinishText plays
		// through a separate coroutine.
		case chars.Youtuber:
			goodChoice = "Wait, are we the bad guys?";
			badChoice = "Underground";
			words = new string[] { "Hey, I'm a Youtuber, I'm here\nto find monetisation opportunities.",
				"I love making videos in my room!\nHopefully they'll make a game I can monetise!",
				"Yeah cool, I maintain all my\nuser retention in my room!",
				"Nah that's dumb, it isn't even\nabout me. I vote One Room!",
				"Maybe I'm the bad guy? For trying to\nmonetise the free work of developers?",
				"Maybe you're right. Go on,\njust put me down for that."
			};
			break;
		}
	}

	/// <summary>
	/// Entry point from CloseTrigger. Each branch calls StopAllCoroutines before starting the next
	/// conversation so an earlier timer cannot blank the text or reopen possible mid-exchange.
	/// </summary>
	public void ProcessTrigger()
	{
		// 0 is preplayer chat, 1 is the choice, 2 is the votes are in
		// Start is always 0
		if (possible) 
		{
			// While input is frozen the entry is ignored and possible is left true, so the next
			// entry after the freeze can still start a conversation.
			if (RudeBear.inputAllowed)
			{
				possible = false;
				if (currentState == 0) {
					// State hasn't changed yet
					if (characterType != chars.Mike) {
						StopAllCoroutines ();
						FlavourText ();
					} else {
						StopAllCoroutines ();
						// The host's intro is the only path that moves the state from 0 to 1.
						Kasprlanation ();
					}
				} else if (currentState == 1) {
					// Can make a choice now

					if (alreadyVoted) {
						// Already asked: reopen at once without showing anything.
						possible = true;
					} else if (characterType != chars.Mike) {

						if (characterType == chars.VR) {
							StopAllCoroutines ();
							VRTime ();
						} else {
							StopAllCoroutines ();
							Statement ();
						}
					} else {
						StopAllCoroutines ();
						KasprKeepgo ();
					}
				} else if (currentState == 2) {
					// Choices are in now!

					if (characterType != chars.Mike) {

						// After the round, other attendees have nothing to add.
						possible = true;
					} else {

						// KasEndRant sets alreadyVoted, so the host's final rant and ballot run
						// once; possible stays false, and KasprEnd moves the state to 3 in any
						// case.
						if (!alreadyVoted) {
							StopAllCoroutines ();
							KasprEnd ();
						}
					}
				} else {
					// State 3 onward: nothing to say.
					possible = true;
				}
			}


		}
	}

	/// <summary>
	/// Only sets the flag on the main camera's Camerapan; acting on it is up to that component.
	/// </summary>
	void CamZoom(bool zoomIn)
	{
		Camera.main.GetComponent<Camerapan> ().zoomIn = zoomIn;
	}

	/// <summary>
	/// VR speaks without offering options; VRDev casts its vote itself.
	/// </summary>
	void VRTime()
	{
		RudeBear.inputAllowed = false;
		StopAllCoroutines ();
		current = StartCoroutine(VRDev());
	}

	void Statement()
	{
		StopAllCoroutines ();

		// GiveStatement adds 1 back and stops before it, so lines 1..pre-1 are shown.
		current = StartCoroutine(GiveStatement(pre-1));
	}

	/// <summary>
	/// Host in state 1 before the round ends: shows his reminder and closes through StopDat.
	/// </summary>
	void KasprKeepgo()
	{
		StopAllCoroutines ();
		Printer.Print (words [4]);
		current = StartCoroutine(StopDat());
	}

	/// <summary>
	/// Setting 3 here, before the rant starts, makes further entries fall through to
	/// ProcessTrigger's last branch.
	/// </summary>
	void KasprEnd()
	{
		StopAllCoroutines ();
		currentState = 3;
		current = StartCoroutine (KasEndRant());
	}

	/// <summary>
	/// Input stays frozen after the options appear; PreFinale reopens it once the host's vote is
	/// picked.
	/// </summary>
	IEnumerator KasEndRant()
	{
		RudeBear.inputAllowed = false;
		int wordprint = 5;
		while (wordprint < 7) {
			Printer.Print (words [wordprint]);
			// Each line stays 0.3 s plus 0.055 s per character, e.g. a 40-character line lasts 0.3
			// + 2.2 = 2.5 s; the same formula paces every multi-line coroutine here.
			yield return new WaitForSeconds (0.3f + 0.055f * words [wordprint].Length);

			wordprint++;
		}

		Printer.Options (this, goodChoice, badChoice);

		alreadyVoted = true;
	}

	/// <summary>
	/// Closes a one-line exchange: 2.7 s later it zooms out, releases input, clears the text and
	/// reopens this attendee.
	/// </summary>
	IEnumerator StopDat()
	{
		RudeBear.inputAllowed = false;
		yield return new WaitForSeconds (2.7f);
		CamZoom (false);
		RudeBear.inputAllowed = true;
		Printer.Blank ();
		possible = true;
		StopAllCoroutines ();
	}

	void Kasprlanation()
	{
		StopAllCoroutines ();
		current = StartCoroutine (MikeKasprChat ());
	}

	IEnumerator MikeKasprChat() {
		RudeBear.inputAllowed = false;

		int wordprint = 0;

		CamZoom (true);

		while (wordprint < 4) {
			Printer.Print (words [wordprint]);
			yield return new WaitForSeconds (0.3f + 0.055f * words [wordprint].Length);

			wordprint++;
		}

		CamZoom (false);

		Printer.Blank ();
		RudeBear.inputAllowed = true;

		currentState = 1;

		possible = true;
	}

	/// <summary>
	/// Input stays frozen after the options appear; the path through ProcessVote and FinishText
	/// releases it.
	/// </summary>
	IEnumerator GiveStatement(int upper) {

		RudeBear.inputAllowed = false;

		int wordprint = 1;

		upper++;

		CamZoom (true);

		while (wordprint < upper) {
			Printer.Print (words [wordprint]);
			yield return new WaitForSeconds (0.3f + 0.055f * words [wordprint].Length);

			wordprint++;
		}

		Printer.Options (this, goodChoice, badChoice);

		alreadyVoted = true;

	}

	/// <summary>
	/// Called by Printer with the picked option's full label, e.g. "Vote One Room!".
	/// </summary>
	public void ProcessVote(string text)
	{
		CamZoom (false);
		// Either vote matches or vote doesnt

		int wrds = pre;

		if (characterType == chars.Mike) {
			// Mike's replies stand at 7 (One Room), 8 (bad) and 9 (good).
			wrds = 7;
		}


		// Example with Crimson, pre 3: "Vote Isolation!" gives 5, "Vote Upgrade Yourself!" gives
		// 4, and "Vote One Room!" leaves 3.
		if (text == "Vote " + goodChoice + "!") {
			wrds += 2;
		} else {
			if (text == "Vote " + badChoice + "!") {
				wrds += 1;
			}
			// Reached by both the bad choice and One Room, so only the good choice keeps a vote
			// away from One Room.
			votesForRoom++;
		}

		totalVotes++;

		// Fifteen votes end the round; VRDev checks its own vote the same way.
		if (totalVotes == 15) {
			currentState = 2;
		} 

		// The host's vote ends the game instead of closing the exchange.
		if (characterType == chars.Mike) {
			PreFinale (wrds);
		} else {
			FinishText (wrds);
		}

	}

	/// <summary>
	/// Input is released here and Finale follows 2.5 s later.
	/// </summary>
	void PreFinale(int id)
	{
		RudeBear.inputAllowed = true;
		StopAllCoroutines ();
		Printer.Print (words [id]);
		current = StartCoroutine (waitAndThenThis());

	}

	IEnumerator waitAndThenThis()
	{
		yield return new WaitForSeconds (2.5f);
		Finale ();
	}

	/// <summary>
	/// Written by Finale just before it starts Win or RoomWins, which read it.
	/// </summary>
	string[] endWords;

	void Finale ()
	{

		StopAllCoroutines ();

		// Two or more One Room votes mean One Room wins and the retry scene loads; with 0 or 1 the
		// Win path loads the win scene.
		if (votesForRoom > 1) {
			endWords = new string[] {
				"And the winner.. with\n" + votesForRoom + " votes.. is..", "ONE ROOOOOOOOOOOOOOM!"
			};

			current = StartCoroutine (RoomWins ());
		} else {
			endWords = new string[] {
				"And the winner.. with\n.. wait.. umm.", "Every.. theme.. got a vote.",
				"So I guess, like..\nthe theme is..", "Make whatever you want?",
				"And let no one ever think\nthat they are tied down..", "To just.. one.. room."
			};

			current = StartCoroutine (Win());
		}
	}

	IEnumerator Win()
	{

		CamZoom (true);

		int wordprint = 0;

		while (wordprint < endWords.Length) {
			Printer.Print (endWords [wordprint]);
			yield return new WaitForSeconds (0.3f + 0.055f * endWords[wordprint].Length);

			wordprint++;
		}

		Printer.Blank ();
		// Loads the scene by name, so that scene must be in the build settings.
		Application.LoadLevel ("YouWin");
	}

	IEnumerator RoomWins()
	{
		CamZoom (true);
		int wordprint = 0;
		while (wordprint < endWords.Length) {
			Printer.Print (endWords [wordprint]);
			yield return new WaitForSeconds (0.3f + 0.055f * endWords[wordprint].Length);

			// Zooms back out after each line, so only the first line is shown zoomed in.
			CamZoom (false);

			wordprint++;
		}

		Printer.Blank ();

		Application.LoadLevel ("TryAgain");
	}

	void FinishText(int id)
	{

		// For the Youtuber, id 4 is the good-choice reply, and it runs two lines (4 and 5).
		if (characterType == chars.Youtuber && id == 4) {
			StopAllCoroutines ();
			current = StartCoroutine (ImAboutToSayATwoThiiiing ());
		} else {

			// Input returns at once; StopDat reopens this attendee 2.7 s later.
			RudeBear.inputAllowed = true;
			StopAllCoroutines ();
			Printer.Print (words [id]);
			current = StartCoroutine (StopDat());
		}

	}

	/// <summary>
	/// Plays both good-reply lines, then ends the exchange like StopDat but without its zoom-out or
	/// 2.7 s wait.
	/// </summary>
	IEnumerator ImAboutToSayATwoThiiiing()
	{

		int wordprint = 4;

		while (wordprint < 6) {
			Printer.Print (words [wordprint]);
			yield return new WaitForSeconds (0.3f + 0.055f * words[wordprint].Length);

			wordprint++;
		}

		RudeBear.inputAllowed = true;
		Printer.Blank ();
		possible = true;
		StopAllCoroutines ();
	}
	

	/// <summary>
	/// Input was frozen by VRTime and returns only after both lines.
	/// </summary>
	IEnumerator VRDev()
	{
		CamZoom (true);

		int wordprint = 1;

		while (wordprint < 3) {

			Printer.Print (words [wordprint]);
			yield return new WaitForSeconds (0.3f + 0.055f * words[wordprint].Length);

			wordprint++;
		}

		CamZoom (false);

		RudeBear.inputAllowed = true;
		Printer.Blank ();
		possible = true;
		// Marks VR as voted so ProcessTrigger's state-1 branch skips it on later entries.
		alreadyVoted = true;
		// VR always counts as a One Room vote without offering a choice, and may be the fifteenth.
		votesForRoom++;
		totalVotes++;
		if (totalVotes == 15) {
			currentState = 2;
		}

		StopAllCoroutines ();

	}

	/// <summary>
	/// State-0 greeting for attendees other than the host; StopDat is started by name here, which
	/// StopAllCoroutines still stops.
	/// </summary>
	void FlavourText()
	{
		StopAllCoroutines ();
		Printer.Print (words[0]);
		StartCoroutine ("StopDat");
	}

}
