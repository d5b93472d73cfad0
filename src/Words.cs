/*
 * Builds a flat array of dialogue lines in Start, laid out as seventeen blocks separated by blank
 * lines; the first and last blocks hold the vote host's lines, and each block between holds one
 * speaker's greeting, pre-vote lines and replies, paralleling Character's lines with different
 * wording and order.
 */
using UnityEngine;

public class Words : MonoBehaviour
{
	/// <summary>
	/// Public, so the inspector can show it, but Start overwrites anything set there with the array
	/// below.
	/// </summary>
	public string[] words;

	// Use this for initialization
	void Start ()
	{
		// No block markers or offsets are stored, so any reader has to count lines: blocks run
		// from 3 to 6 lines (the first has 4, the third 6, the thirteenth 3), and lines carry no
		// \n breaks, unlike Character's versions.
		words = new string[] {		
			"Hey, I'm still working on the new website.",
			"Oh shit, theme voting was supposed to start 3 days ago?",
			"Oh well. Can you go ask everyone in the room what theme they want?",
			"You still need to collect more votes.",

			"Man I'm so tired. But I can't wait for the jam",
			"Unity's new Scene Manager is so difficult.",
			"Maybe I should vote One Room? Then I wouldn't have to change scene.",
			"Nah that's dumb, I'm voting One Room.",
			"Yeah, okay, I guess Small World is small too.",

			"I'm going to the gym later but first I'll do a little jamming!",
			"48 hours is too much work. I'm only jamming for three.",
			"I need time to make gains.",
			"One Room seems like a quick theme!",
			"Nah bro, that theme sucks.",
			"Oh yeah, Upgrade Yourself? I can make a game about lifting!",

			"I can't wait to make some clones!",
			"Hmm.. I'm thinking about cloning The Crimson Room!",
			"Enough time has passed. One Room works!",
			"Have you even played The Crimson Room? One Room works.",
			"Oh yeah, Crimson Room is all about isolation!",

			"Can't wait for the jam! Just downloaded Playmaker!",
			"Hrm, I can't get the camera to work in Playmaker. I should vote One Room.",
			"How would that help? Nah put me down for One Room!",
			"Yeah I guess if we move the environment the camera can stay still!",

			"I can't wait to express my tortured soul.",
			"I'm making a Twine game about my life as a gamedev! One Room sounds great!",
			"Nah, that doesn't speak to me. One Room works.",
			"Nothing is permanent? Yeah, happiness is fleeting. I can't wait.",

			"Hey, I'm a Youtuber, I'm here to find monetisation opportunities.",
			"I love making videos in my room! Hopefully they'll make a game about me!",
			"Nah that's a stupid idea, it isn't even about me.",
			"Maybe I'm the bad guy? For trying to monetise the work of free developers?",
			"Maybe you're right. Go on, just put me down for whatever.",

			"Man this Javascript textbook is so heavy, maybe I should use Game Maker",
			"I haven't read up to \"Chapter 3: Doors\" in my game design textbook yet",
			"Maybe I should just vote One Room and avoid doors altogether",
			"Nah that won't help my door problem.",
			"Into the Unknown? Yeah! I guess a new problem is just a new challenge!",

			"I hope everyone's building their game to Linux, I hate Windows.",
			"Well, I only make tower defense resource management space games",
			"I guess I can just stick a room around it though.",
			"What did I just say, kid. I only make games I know.",
			"Oh yeah, salvage and repair, that's tower defense alright!",

			"Oh hey, I'm Bram Vos, I'm the coolest person in this room",
			"I'm going to vote something that I can turn into a sex game.",
			"One Room would work!",
			"Nah that doesn't make any sense.",
			"Only 5 Minutes? Yeah that sounds about right!",

			"I voted for Brexit and I can't wait to vote on this!",
			"Redpill me on themes, One Room looks best desu sempai.",
			"CTR shill detected, autosage. Vote One Room! Viva Le Pen!",
			"lol, nice dubs. We can make an EU game, praise Kek.",

			"I just downloaded my Android SDK and I'm ready!",
			"I only make mobile games so I can barely fit anything on screen! One Room!",
			"Nah that sounds too complex for mobile.",
			"Yeah, I'm always running out of space! I can do that Bomberman mechanic!",

			"Can't wait to implement my Leap Motion controls!",
			"I'm making a game in One Room because VR makes people sick!",
			"You can't convince me otherwise! VR will succeed and so will One Room!",

			"I'm probably not even going to finish the jam, but I'm important.",
			"Yeah I'm not even entering but I feel like my contribution is valuable. One Room!",
			"Nah that isn't interesting to me, so it doesn't matter.",
			"Save yourself? Well I am the important one, so that makes sense! Okay!",

			"I've been jamming since Ludum Dare 28! I can't wait!",
			"Wow, One Room? I can just remake my Entire Game On One Screen game!",
			"Chain Reaction? Nah, I wasn't around at Ludum Dare 10, I can't remake that.",
			"Underground? Cool! I can just remake my Beneath the Surface game!",

			"Glad you could make it to the jam! You're our best student!",
			"One Room would be a great theme! That's something everyone can enjoy!",
			"No, that's too complicated for the students! One Room it is!",
			"Oh, indeed! Simplicity is all inclusive!",

			"Hmm, now for my vote.",
			"I'm thinking of voting for One Room!",
			"Nah I voted against that in Round 1, don't you read my tweets?",
			"Yeah, okay, I love reusing old themes!"
		};


	}
}
