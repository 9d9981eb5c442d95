// Unity's part at run time: runs the frames and turns typed commands into touches, the back key
// and a look at the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Player
{
	/// <summary>
	/// Length in seconds of every frame the commands run, so Wait(0.1f) runs two frames and
	/// Wait(3.2f) runs 64.
	/// </summary>
	public const float FRAME = 0.05f;

	public const string HELP = "commands: press <message> [index] | wait <seconds> | back | show | quit";

	/// <summary>A new start of the program: the scene is built and its first frames run.</summary>
	public static void Start ()
	{
		Engine.Reset ();
		Scene.Build ();
		// Two frames, so behaviours made during the first frame's Start or Update are started in
		// the second before any command arrives.
		Wait (FRAME * 2);
	}

	public static string Run (string line)
	{
		string[] word = line.Trim ().Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (word.Length == 0) {
			return "";
		}
		switch (word [0]) {
		case "press":
			int index = -1;
			// && binds before ||, so the reply is HELP when the message is missing or a third word
			// is not a number; "press OnTouch 5" sends index 5, and "press OnStart" keeps -1,
			// which matches any index.
			return word.Length < 2 || word.Length > 2 && !int.TryParse (word [2], out index) ? HELP : Press (word [1], index);
		case "wait":
			float seconds;
			// The invariant culture makes "0.5" read as half a second whatever the machine's
			// locale.
			if (word.Length < 2 || !float.TryParse (word [1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) {
				return HELP;
			}
			Wait (seconds);
			return "waited " + word [1] + " s";
		case "back":
			// The Escape key is down for this one frame only, as Frame clears it at its end.
			Engine.Frame (FRAME, KeyCode.Escape);
			return Application.isQuit ? "quit" : "back";
		case "show":
			return Show ();
		}
		return HELP;
	}

	/// <summary>Touches the first shown, enabled button that sends message (with index, unless -1).</summary>
	public static string Press (string message, int index = -1)
	{
		string state = "no such button on screen";
		// Buttons are tried in the depth-first order of Shown; a disabled match is remembered and
		// the search goes on, so the reply names the last disabled match only when no enabled one
		// exists.
		foreach (GameObject obj in Shown ()) {
			tk2dButton button = obj.GetComponent<tk2dButton> ();
			if (button != null && button.messageName == message && (index < 0 || button.messageIndex == index)) {
				if (button.Press ()) {
					// One frame after the touch lets Update code react before the reply.
					Engine.Frame (FRAME);
					return "pressed " + Path (obj);
				}
				state = Path (obj) + " is disabled";
			}
		}
		return state;
	}

	public static void Wait (float seconds)
	{
		// Seconds round to whole frames: 3.2 gives 64 frames, while anything under half a frame
		// gives none.
		for (int iii = 0; iii < Math.Round (seconds / FRAME); iii++) {
			Engine.Frame (FRAME);
		}
	}

	/// <summary>Each shown text, sprite and animation clip, by object path.</summary>
	public static string Show ()
	{
		StringBuilder text = new StringBuilder ();
		foreach (GameObject obj in Shown ()) {
			foreach (Component c in obj.GetComponents<Component> ()) {
				// One line per text, sprite or playing clip, marked by quotes, square brackets or
				// angle brackets; an object with several such components gives several lines, and
				// a sprite with no name or an animator with no clip gives none.
				string value = c is Text ? "\"" + ((Text)c).text + "\"" : c is TextMesh ? "\"" + ((TextMesh)c).text + "\""
					: c is tk2dSprite && ((tk2dSprite)c).spriteName != null ? "[" + ((tk2dSprite)c).spriteName + "]"
					: c is tk2dSpriteAnimator && ((tk2dSpriteAnimator)c).CurrentClip != null ? "<" + ((tk2dSpriteAnimator)c).CurrentClip.name + ">" : null;
				if (value != null) {
					text.Append (Path (obj)).Append (' ').Append (value).Append ('\n');
				}
			}
		}
		return text.ToString ();
	}

	public static List<GameObject> Shown ()
	{
		List<GameObject> list = new List<GameObject> ();
		foreach (GameObject root in Engine.Roots ()) {
			Add (root, list);
		}
		return list;
	}

	static void Add (GameObject obj, List<GameObject> list)
	{
		// An inactive object hides its whole subtree, so its children are not visited.
		if (!obj.activeSelf) {
			return;
		}
		list.Add (obj);
		foreach (Transform child in obj.transform) {
			Add (child.gameObject, list);
		}
	}

	static string Path (GameObject obj)
	{
		Transform parent = obj.transform.parent;
		// Names are joined from the root down, such as "hud/gold" for gold under hud; siblings
		// with the same name give the same path.
		return parent == null ? obj.name : Path (parent.gameObject) + "/" + obj.name;
	}
}
