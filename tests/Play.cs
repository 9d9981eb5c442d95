using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Plays the scene that example/ builds, as a user does.</summary>
static class Play
{
	static readonly string SAVE = Path.Combine (Path.GetTempPath (), "watergame-tests");

	/// <summary>A first start of the program: no save yet.</summary>
	public static void NewPlayer ()
	{
		if (Directory.Exists (SAVE)) {
			Directory.Delete (SAVE, true);
		}
		Application.persistentDataPath = SAVE;
		NativeCall_GameCenter.I.unlocked.Clear ();
		Player.Start ();
	}

	/// <summary>A new player's game after the count-in, START_GOLD at startGold and type at level.</summary>
	public static void StartGame (int startGold = 40, ATTRIBUTE_TYPE type = ATTRIBUTE_TYPE.FACEBOOK, int level = 0)
	{
		NewPlayer ();
		UserInfo.I.attribute [(int)ATTRIBUTE_TYPE.START_GOLD] = new EncodeInt (startGold);
		UserInfo.I.attribute [(int)type] += level;
		Player.Press ("OnStart");
		Player.Wait (3.2f);
	}

	/// <summary>What the screen shows on the first object whose path ends with path.</summary>
	public static string Value (string path)
	{
		string line = Player.Show ().Split ('\n').FirstOrDefault (l => l.Split (' ') [0].EndsWith (path));
		return line == null ? null : line.Substring (line.IndexOf (' ') + 2).TrimEnd ('"', ']', '>');
	}

	public static T[] Shown<T> ()
	{
		return Player.Shown ().Select (o => o.GetComponent<T> ()).Where (c => c != null).ToArray ();
	}

	public static int Gold ()
	{
		return int.Parse (Value ("hud/gold").Replace (",", ""));
	}

	/// <summary>Buys seeds, throwing them away, until a piece of count plants shows.</summary>
	public static MovablePlant Piece (int count)
	{
		while (true) {
			Player.Press ("OnSeed");
			MovablePlant piece = Shown<MovablePlant> () [0];
			if (piece._type.Length == count) {
				return piece;
			}
			Player.Press ("OnDustbin");
		}
	}

	/// <summary>Plants one plant of kind on the cell index.</summary>
	public static void Put (int index, int kind)
	{
		Piece (1)._type [0] = kind;
		Player.Press ("OnTouch", index);
	}

	public static void Until (Func<bool> done, float seconds = 200f)
	{
		for (float time = 0; !done (); time += Player.FRAME) {
			Assert.True (time < seconds, "timed out");
			Player.Wait (Player.FRAME);
		}
	}

	public static AudioSource Audio (string name)
	{
		return Player.Shown ().First (o => o.name == name).GetComponent<AudioSource> ();
	}
}
