using UnityEngine;
using System.IO;
using System.Collections.Generic;

/// <summary>
/// What a player owns and has done, kept in the save folder by Save and read back by Load.
/// </summary>
public class UserInfo
{
	public static UserInfo I = new UserInfo ();

	public EncodeInt goldSeed = new EncodeInt ();
	public EncodeInt[] attribute = NewArray ((int)ATTRIBUTE_TYPE.COUNT);
	public EncodeInt[] missionState = NewArray ((int)MISSION_TYPE.COUNT);
	public bool[] isTutorial = new bool[(int)TUTORIAL_TYPE.COUNT];
	public bool[] isAudioMute = new bool[(int)AUDIO_TYPE.COUNT];

	private static string FilePath {
		get { return Path.Combine (Application.persistentDataPath, "user.txt"); }
	}

	private static EncodeInt[] NewArray (int count)
	{
		EncodeInt[] array = new EncodeInt[count];
		for (int iii = 0; iii < count; iii++) {
			array [iii] = new EncodeInt ();
		}
		return array;
	}

	/// <summary>
	/// One line of numbers: gold seeds, attribute levels, mission states, tutorials and mutes (1 or 0).
	/// </summary>
	public static void Save ()
	{
		List<int> values = new List<int> ();
		values.Add (I.goldSeed.GetValue ());
		foreach (EncodeInt value in I.attribute) {
			values.Add (value.GetValue ());
		}
		foreach (EncodeInt value in I.missionState) {
			values.Add (value.GetValue ());
		}
		foreach (bool value in I.isTutorial) {
			values.Add (value ? 1 : 0);
		}
		foreach (bool value in I.isAudioMute) {
			values.Add (value ? 1 : 0);
		}
		Directory.CreateDirectory (Application.persistentDataPath);
		File.WriteAllText (FilePath, string.Join (" ", values));
	}

	/// <summary>
	/// A new player when there is no save yet.
	/// </summary>
	public static void Load ()
	{
		I = new UserInfo ();
		if (!File.Exists (FilePath)) {
			return;
		}
		Queue<int> values = new Queue<int> ();
		foreach (string value in File.ReadAllText (FilePath).Split (' ')) {
			values.Enqueue (int.Parse (value));
		}
		I.goldSeed = new EncodeInt (values.Dequeue ());
		for (int iii = 0; iii < I.attribute.Length; iii++) {
			I.attribute [iii] = new EncodeInt (values.Dequeue ());
		}
		for (int iii = 0; iii < I.missionState.Length; iii++) {
			I.missionState [iii] = new EncodeInt (values.Dequeue ());
		}
		for (int iii = 0; iii < I.isTutorial.Length; iii++) {
			I.isTutorial [iii] = values.Dequeue () == 1;
		}
		for (int iii = 0; iii < I.isAudioMute.Length; iii++) {
			I.isAudioMute [iii] = values.Dequeue () == 1;
		}
	}
}
