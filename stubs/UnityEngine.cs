// Stand-in for the Unity engine (UnityEngine): only the members the game's scripts call, plus what
// Unity's own part needs to build a scene (AddComponent). Awake / Start / Update, coroutines,
// Instantiate and Destroy are run for real by Engine.cs; nothing is rendered and no sound is played.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static Object Instantiate (Object original)
		{
			return Engine.Clone (original);
		}

		public static void Destroy (Object obj)
		{
			Engine.Destroy (obj);
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		internal bool destroyed;
		internal bool _active = true;

		public GameObject (string name)
		{
			this.name = name;
			Engine.Attach (this, new Transform ());
		}

		public Transform transform { get { return (Transform)components [0]; } }

		public bool activeSelf { get { return _active; } }

		public bool activeInHierarchy {
			get { return _active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			_active = value;
			if (value && activeInHierarchy) {
				Engine.Awake (this);
			}
		}

		public T GetComponent<T> ()
		{
			foreach (Component c in components) {
				if (c is T) {
					return (T)(object)c;
				}
			}
			return default(T);
		}

		public T[] GetComponents<T> ()
		{
			List<T> list = new List<T> ();
			foreach (Component c in components) {
				if (c is T) {
					list.Add ((T)(object)c);
				}
			}
			return list.ToArray ();
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T ();
			Engine.Attach (this, c);
			if (activeInHierarchy) {
				Engine.Awake (this);
			}
			return c;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal List<Transform> children = new List<Transform> ();
		private Transform _parent;
		public Vector3 localPosition;
		public Vector3 localEulerAngles;

		/// <summary>
		/// Reads and writes the local angles, so a parent's rotation is ignored, unlike Unity,
		/// where eulerAngles is the world rotation.
		/// </summary>
		public Vector3 eulerAngles { get { return localEulerAngles; } set { localEulerAngles = value; } }

		public Transform parent {
			get { return _parent; }
			// localPosition stays as it was, so the world position moves with the new parent,
			// unlike Unity, whose parent setter keeps the world position.
			set {
				if (_parent != null) {
					_parent.children.Remove (this);
				}
				_parent = value;
				if (value != null) {
					value.children.Add (this);
				}
			}
		}

		public IEnumerator GetEnumerator ()
		{
			return children.ToArray ().GetEnumerator ();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			return Engine.StartCoroutine (this, routine);
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float wakeTime;
		internal int frame;
		internal bool endOfFrame;
	}

	public class YieldInstruction
	{
	}

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class WaitForEndOfFrame : YieldInstruction
	{
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }

		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t)
		{
			t = Math.Clamp (t, 0f, 1f);
			return new Vector3 (a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		/// <summary>
		/// Exact equality per axis, unlike Unity, where == also takes nearly equal vectors as
		/// equal.
		/// </summary>
		public static bool operator == (Vector3 a, Vector3 b)
		{
			return a.x == b.x && a.y == b.y && a.z == b.z;
		}

		public static bool operator != (Vector3 a, Vector3 b)
		{
			return !(a == b);
		}

		public override bool Equals (object obj)
		{
			return obj is Vector3 && this == (Vector3)obj;
		}

		public override int GetHashCode ()
		{
			return HashCode.Combine (x, y, z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Mathf
	{
		public static int Abs (int value)
		{
			return Math.Abs (value);
		}

		public static float Pow (float f, float p)
		{
			return MathF.Pow (f, p);
		}
	}

	public static class Random
	{
		internal static System.Random random = new System.Random ();

		/// <summary>min inclusive, max exclusive, as Unity's int overload.</summary>
		public static int Range (int min, int max)
		{
			return max <= min ? min : random.Next (min, max);
		}
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime;
	}

	public enum KeyCode
	{
		None,
		Escape,
	}

	public static class Input
	{
		internal static KeyCode keyDown;

		public static bool GetKeyDown (KeyCode key)
		{
			return keyDown == key;
		}
	}

	public enum SystemLanguage
	{
		English,
		Korean,
	}

	public static class Application
	{
		/// <summary>The save folder; UNITY_PERSISTENT_DATA_PATH points it elsewhere.</summary>
		public static string persistentDataPath = Environment.GetEnvironmentVariable ("UNITY_PERSISTENT_DATA_PATH") ?? System.IO.Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData), "watergame");
		public static List<string> openedURL = new List<string> ();
		public static bool isQuit;

		public static SystemLanguage systemLanguage {
			// Any UI culture but Korean reads as English here, unlike Unity, which reports the
			// device's language.
			get { return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ko" ? SystemLanguage.Korean : SystemLanguage.English; }
		}

		public static void OpenURL (string url)
		{
			// Only records the address; Unity opens it.
			openedURL.Add (url);
		}

		public static void Quit ()
		{
			// Only sets a flag; a Unity player closes.
			isQuit = true;
		}
	}

	public class Animation : Behaviour
	{
		public bool isPlaying;

		public bool Play ()
		{
			isPlaying = true;
			return true;
		}

		public void Stop ()
		{
			isPlaying = false;
		}
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		public float pitch = 1f;
		public bool isPlaying;

		public void Play ()
		{
			isPlaying = true;
		}

		public void Pause ()
		{
			isPlaying = false;
		}

		public void UnPause ()
		{
			isPlaying = clip != null;
		}

		public void Stop ()
		{
			isPlaying = false;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;

		/// <summary>No font is measured: a plain 20 units a character.</summary>
		public float preferredWidth { get { return (text ?? "").Length * 20f; } }
	}

	public class Outline : Behaviour
	{
		public Color effectColor;
	}
}
