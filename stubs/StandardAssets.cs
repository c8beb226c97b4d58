// Stand-in for Unity's UI and Standard Assets (not the engine): the UI text, the cross-platform input and the namespaces the scripts name.
namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text;
	}
}

namespace UnityStandardAssets.CrossPlatformInput {
	public static class CrossPlatformInputManager {
		/// <summary>
		/// Reads only the host's button set.
		/// </summary>
		public static bool GetButton (string name) { return UnityEngine.Host.buttons.Contains (name); }
	}
}

// a namespace reaches the scripts only when it holds a type
namespace UnityStandardAssets.ImageEffects {
	class Named { }
}

namespace UnityStandardAssets.Characters.FirstPerson {
	class Named { }
}
