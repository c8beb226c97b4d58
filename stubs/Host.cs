// Stand-in for the Unity engine's host loop (not the engine): levels, frames, messages, Invoke timers, destroying and the input of one frame.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Host {
		public static List<GameObject> scene = new List<GameObject> ();
		public static List<string> log = new List<string> ();
		public static List<string> labels = new List<string> ();
		public static Dictionary<string, float> axes = new Dictionary<string, float> ();
		public static HashSet<KeyCode> keys = new HashSet<KeyCode> ();
		public static HashSet<string> buttons = new HashSet<string> ();
		public static bool quit;
		public static string url;
		internal static Action[] levels;
		internal static int loading = -1;
		internal static int frames;
		internal static List<GameObject> dying = new List<GameObject> ();
		internal static List<(MonoBehaviour behaviour, string method, float time)> invokes = new List<(MonoBehaviour, string, float)> ();

		public static void Start (params Action[] levels) {
			Host.levels = levels;
			frames = 0;
			quit = false;
			url = null;
			log.Clear ();
			Application.LoadLevel (0);
		}

		public static GameObject Prefab (GameObject g) {
			scene.Remove (g);
			foreach (Transform t in g.transform.children) {
				Prefab (t.gameObject);
			}
			return g;
		}

		public static void Frame () {
			if (loading >= 0) {
				foreach (GameObject g in scene.ToArray ()) {
					remove (g);
				}
				invokes.Clear ();
				dying.Clear ();
				Application.loadedLevel = loading;
				loading = -1;
				levels[Application.loadedLevel] ();
			}
			List<Behaviour> behaviours = new List<Behaviour> ();
			foreach (GameObject g in scene.FindAll (g => g.live)) {
				foreach (Component c in g.components) {
					if (c is Behaviour b) {
						behaviours.Add (b);
					}
				}
			}
			foreach (Behaviour b in behaviours) {
				if (!b.started && b.enabled) {
					b.started = true;
					send (b, "Start");
				}
			}
			// Each message goes out exactly once per frame. Unity may run FixedUpdate zero or more
			// times and OnGUI once per GUI event, and it also sends Awake and LateUpdate, which
			// are never sent here.
			foreach (string message in new[] { "FixedUpdate", "Update", "OnGUI" }) {
				if (message == "OnGUI") {
					labels.Clear ();
				}
				foreach (Behaviour b in behaviours) {
					if (b.started && b.enabled && b.gameObject.live) {
						send (b, message);
					}
				}
			}
			var due = invokes.FindAll (i => i.time <= Time.time);
			invokes.RemoveAll (due.Contains);
			due.Sort ((a, b) => a.time.CompareTo (b.time));
			foreach (var i in due) {
				if (i.behaviour) {
					send (i.behaviour, i.method);
				}
			}
			foreach (GameObject g in dying) {
				g.transform.attach (null);
				remove (g);
			}
			dying.Clear ();
			frames++;
			axes.Clear ();
			keys.Clear ();
			buttons.Clear ();
		}

		static void remove (GameObject g) {
			g.destroyed = true;
			scene.Remove (g);
			g.components.ForEach (c => c.destroyed = true);
			foreach (Transform t in g.transform.children) {
				remove (t.gameObject);
			}
		}

		/// <summary>
		/// A method that no component has is skipped silently, whereas Unity's SendMessage logs an
		/// error by default.
		/// </summary>
		public static void Send (GameObject g, string method, params object[] args) {
			foreach (Component c in g.components.ToArray ()) {
				if (c is MonoBehaviour b) {
					send (b, method, args);
				}
			}
		}

		static void send (Behaviour b, string method, params object[] args) {
			MethodInfo m = b.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				m?.Invoke (b, args);
			} catch (TargetInvocationException e) {
				Console.Error.WriteLine (e.InnerException);
			}
		}
	}
}
