// Stand-in for Rewired, the input library, which can't be had here: each player is a pad whose
// buttons and axes the host sets with Set. A button is an axis of 0 or 1.
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
	public static class ReInput
	{
		public static readonly PlayerHelper players = new PlayerHelper ();
	}

	public class PlayerHelper
	{
		readonly Dictionary<int, Player> all = new Dictionary<int, Player> ();

		public Player GetPlayer (int playerId)
		{
			if (!all.ContainsKey (playerId))
				all [playerId] = new Player ();
			return all [playerId];
		}
	}

	public class Player
	{
		readonly Dictionary<string, float> axes = new Dictionary<string, float> ();
		readonly Dictionary<string, int> downFrame = new Dictionary<string, int> ();

		/// <summary>
		/// For the host, between frames: a button or axis that leaves 0 goes down in the next frame.
		/// </summary>
		public void Set (string name, float value)
		{
			if (value != 0f && GetAxisRaw (name) == 0f)
				downFrame [name] = Time.frameCount + 1;
			axes [name] = value;
		}

		/// <summary>
		/// True only in the frame the button goes down.
		/// </summary>
		public bool GetButtonDown (string actionName)
		{
			int frame;
			return downFrame.TryGetValue (actionName, out frame) && frame == Time.frameCount;
		}

		public float GetAxisRaw (string actionName)
		{
			float value;
			return axes.TryGetValue (actionName, out value) ? value : 0f;
		}
	}
}
