// Stand-in for what the Unity engine does for the game's scripts: the frame loop (Awake, Start and
// Update of active, enabled behaviours), coroutines with their waits, Instantiate cloning a whole
// hierarchy and Destroy. Unity's own part (example/) calls Frame and Press.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		private const BindingFlags ALL = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		internal static List<GameObject> objects = new List<GameObject> ();
		private static List<MonoBehaviour> _behaviours = new List<MonoBehaviour> ();
		private static List<Coroutine> _coroutines = new List<Coroutine> ();
		private static int _frame;

		/// <summary>Empties the scene, as a new start of the program.</summary>
		public static void Reset ()
		{
			objects.Clear ();
			_behaviours.Clear ();
			_coroutines.Clear ();
			Time.time = 0f;
			Application.isQuit = false;
		}

		/// <summary>The scene's objects that have no parent.</summary>
		public static List<GameObject> Roots ()
		{
			return objects.FindAll (o => o.transform.parent == null && !o.destroyed);
		}

		public static void Frame (float deltaTime, KeyCode key = KeyCode.None)
		{
			_frame++;
			Input.keyDown = key;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			MonoBehaviour[] list = _behaviours.ToArray ();
			foreach (MonoBehaviour b in list) {
				if (!b.started && Alive (b)) {
					b.started = true;
					Call (b, "Start");
				}
			}
			foreach (MonoBehaviour b in list) {
				if (b.started && Alive (b)) {
					Call (b, "Update");
				}
			}
			foreach (Coroutine co in _coroutines.ToArray ()) {
				if (!co.endOfFrame && co.frame < _frame && co.wakeTime <= Time.time) {
					Step (co);
				}
			}
			foreach (Coroutine co in _coroutines.ToArray ()) {
				if (co.endOfFrame) {
					Step (co);
				}
			}
			Input.keyDown = KeyCode.None;
		}

		private static bool Alive (MonoBehaviour b)
		{
			return b.enabled && b.gameObject.activeInHierarchy;
		}

		/// <summary>Sends a message as Unity's SendMessage does, with the int argument where the method takes one.</summary>
		public static void SendMessage (GameObject target, string method, int index)
		{
			// A method that no behaviour on target has is silently skipped in this stub, while
			// Unity's SendMessage by default logs an error for a missing receiver.
			foreach (MonoBehaviour b in target.GetComponents<MonoBehaviour> ()) {
				MethodInfo m = b.GetType ().GetMethod (method, ALL);
				if (m != null) {
					m.Invoke (b, m.GetParameters ().Length == 1 ? new object[] { index } : null);
				}
			}
		}

		private static void Call (MonoBehaviour b, string method)
		{
			// A Start returning IEnumerator is only invoked here, so its body never runs; Unity
			// runs such a Start as a coroutine.
			MethodInfo m = b.GetType ().GetMethod (method, ALL, Type.EmptyTypes);
			if (m != null) {
				try {
					m.Invoke (b, null);
				} catch (TargetInvocationException e) {
					throw e.InnerException;
				}
			}
		}

		internal static void Attach (GameObject go, Component c)
		{
			c.gameObject = go;
			c.name = go.name;
			go.components.Add (c);
			if (c is Transform) {
				objects.Add (go);
			}
			if (c is MonoBehaviour) {
				_behaviours.Add ((MonoBehaviour)c);
			}
		}

		/// <summary>Awake of every behaviour below go that is now active and not yet awake.</summary>
		internal static void Awake (GameObject go)
		{
			if (!go.activeInHierarchy) {
				return;
			}
			foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour> ()) {
				if (!b.awoken) {
					b.awoken = true;
					Call (b, "Awake");
				}
			}
			foreach (Transform child in go.transform) {
				Awake (child.gameObject);
			}
		}

		internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner, routine = routine };
			_coroutines.Add (co);
			Step (co);
			return co;
		}

		private static void Step (Coroutine co)
		{
			co.endOfFrame = false;
			if (!co.owner.gameObject.activeInHierarchy || !co.routine.MoveNext ()) {
				_coroutines.Remove (co);
				return;
			}
			co.frame = _frame;
			co.wakeTime = Time.time;
			if (co.routine.Current is WaitForSeconds) {
				co.wakeTime += ((WaitForSeconds)co.routine.Current).seconds;
			}
			co.endOfFrame = co.routine.Current is WaitForEndOfFrame;
		}

		/// <summary>The game destroys only GameObjects.</summary>
		internal static void Destroy (Object obj)
		{
			// Destruction takes effect at once and OnDestroy is never called, whereas Unity delays
			// destruction to the end of the frame and calls OnDestroy.
			GameObject go = (GameObject)obj;
			go.transform.parent = null;
			MarkDestroyed (go);
		}

		private static void MarkDestroyed (GameObject go)
		{
			go.destroyed = true;
			objects.Remove (go);
			foreach (Component c in go.components) {
				_behaviours.Remove (c as MonoBehaviour);
			}
			foreach (Transform child in go.transform) {
				MarkDestroyed (child.gameObject);
			}
		}

		/// <summary>
		/// Clones the whole hierarchy of original; fields of the clone that point inside it point at
		/// the clone's own objects. Scripts keep their public fields, stand-ins all their state.
		/// </summary>
		internal static Object Clone (Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object> ();
			GameObject clone = CloneTree (source, null, map);
			clone.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map) {
				if (pair.Key is Component) {
					CopyFields (pair.Key, pair.Value, map);
				}
			}
			Awake (clone);
			return map [original];
		}

		private static GameObject CloneTree (GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject (source.name);
			go._active = source.activeSelf;
			go.transform.parent = parent;
			map [source] = go;
			map [source.transform] = go.transform;
			foreach (Component c in source.components) {
				if (!(c is Transform)) {
					Component copy = (Component)Activator.CreateInstance (c.GetType ());
					Attach (go, copy);
					map [c] = copy;
				}
			}
			foreach (Transform child in source.transform) {
				CloneTree (child.gameObject, go.transform, map);
			}
			return go;
		}

		private static void CopyFields (Object source, Object target, Dictionary<Object, Object> map)
		{
			for (Type t = source.GetType (); t != typeof(Component); t = t.BaseType) {
				if (t == typeof(MonoBehaviour)) {
					continue;
				}
				bool stub = t.Assembly == typeof(Engine).Assembly;
				foreach (FieldInfo f in t.GetFields (ALL | BindingFlags.DeclaredOnly)) {
					if ((stub || f.IsPublic) && !typeof(Delegate).IsAssignableFrom (f.FieldType) && f.Name != "children" && f.Name != "_parent") {
						f.SetValue (target, Map (f.GetValue (source), map));
					}
				}
			}
		}

		private static object Map (object value, Dictionary<Object, Object> map)
		{
			if (value is Object && map.ContainsKey ((Object)value)) {
				return map [(Object)value];
			}
			if (value is Array) {
				Array array = (Array)((Array)value).Clone ();
				for (int i = 0; i < array.Length; i++) {
					array.SetValue (Map (array.GetValue (i), map), i);
				}
				return array;
			}
			return value;
		}
	}
}
