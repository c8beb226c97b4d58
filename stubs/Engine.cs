// Stand-in for Unity's engine services (not the engine): time, input, render settings, application, cursor and GUI.
using System;

namespace UnityEngine {
	public static class Time {
		public static float fixedDeltaTime = 0.02f;

		public static float time { get { return Host.frames * fixedDeltaTime; } }
		/// <summary>
		/// Every frame here lasts exactly fixedDeltaTime, whereas Unity measures the real frame
		/// time.
		/// </summary>
		public static float deltaTime { get { return fixedDeltaTime; } }
		public static float realtimeSinceStartup { get { return time; } }
	}

	public enum KeyCode { F1 }

	public static class Input {
		public static float GetAxis (string axisName) {
			// An axis missing from Host.axes gives 0 here; Unity throws for an axis that is not
			// set up.
			Host.axes.TryGetValue (axisName, out float value);
			return value;
		}

		public static bool GetKeyDown (KeyCode key) { return Host.keys.Contains (key); }
	}

	public static class RenderSettings {
		public static Color fogColor;
		public static float fogDensity;
		public static float ambientIntensity;
	}

	public enum RuntimePlatform { LinuxPlayer, WebGLPlayer }

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static int loadedLevel { get; internal set; }

		public static void LoadLevel (int index) { Host.loading = index; }
		public static void Quit () { Host.quit = true; }
		public static void OpenURL (string url) { Host.url = url; }
	}

	public enum CursorLockMode { None, Locked }

	public static class Cursor {
		public static CursorLockMode lockState;
		public static bool visible = true;
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class GUI {
		public static void Label (Rect position, string text) { Host.labels.Add (text); }
	}

	public class AddComponentMenuAttribute : Attribute {
		public AddComponentMenuAttribute (string menuName) { }
	}
}
