/*
 * Builds the game's level out of plain GameObjects and lets text commands stand in for the player.
 * Host.Start registers build as level 0, so build runs inside Host.Frame after the old scene is
 * cleared whenever that level loads. command turns one line into a teleport, a move, an input that
 * lasts one frame or a message to the GameState object, then runs one frame and returns status.
 * status reads the scene back into one line by looking objects up by name, so command and status
 * both depend on the names given in build. It also empties the heard-sound log and the opened URL
 * after each report.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The scene that the Unity project holds, built in code, and the commands that stand in for the player's keys, mouse and steps.
public static class Scene {
	/// <summary>
	/// click accepts only these names, and it sends each one as a method name to the components of
	/// the GameState object.
	/// </summary>
	static readonly string[] buttons = { "restartGame", "quitGame", "openWebsite", "lockCursor", "unlockCursor" };
	static readonly string usage = "commands: walk NAME, move X Y Z, fire, key F1, look DX DY, wait SECONDS, click " + string.Join ("|", buttons);

	/// <summary>
	/// The position is set after parenting and is converted to local coordinates, so x, y and z are
	/// world coordinates even when a parent is given.
	/// </summary>
	static GameObject make (string name, float x = 0, float y = 0, float z = 0, string tag = "Untagged", GameObject parent = null) {
		GameObject g = new GameObject (name) { tag = tag };
		g.transform.SetParent (parent ? parent.transform : null);
		g.transform.position = new Vector3 (x, y, z);
		return g;
	}

	static AudioClip clip (string name) { return new AudioClip { name = name }; }

	public static void build () {
		RenderSettings.ambientIntensity = 1;
		FogController fog = make ("FogController").AddComponent<FogController> ();
		fog.skyLight = new Color (0.6f, 0.6f, 0.7f);
		fog.skyDark = new Color (0.1f, 0.1f, 0.15f);
		fog.skyLostColor = new Color (0.4f, 0.1f, 0.1f);
		fog.skyWonColor = new Color (0.9f, 0.9f, 1);
		RenderSettings.fogColor = fog.skyLight;
		RenderSettings.fogDensity = 0.05f;

		// Prefab removes the object and its children from Host.scene, so it never runs and never
		// turns up in Find; the components added below still go onto this template.
		GameObject snowman = Host.Prefab (make ("Snowman", tag: "Enemy"));
		snowman.AddComponent<AudioSource> ();
		snowman.AddComponent<Animator> ();
		snowman.AddComponent<NavMeshAgent> ();
		Snowman s = snowman.AddComponent<Snowman> ();
		s.idle1 = clip ("idle1");
		s.idle2 = clip ("idle2");
		s.aggro = clip ("aggro");
		s.attack = clip ("attack");
		s.die = clip ("die");
		s.attackDistance = 2;
		s.fireKillDistance = 5;

		GameObject fire = make ("PlayerFire", tag: "PlayerFire");
		fire.AddComponent<PlayerFire> ().duration = 15;
		make ("Point light_Fire", parent: fire);
		make ("TorchEffect", parent: fire);
		make ("CamFire01", parent: fire).AddComponent<AudioSource> ().isPlaying = true;
		// Prefab removes only the children present at the time of the call, so the torch parts are
		// attached before it.
		Host.Prefab (fire);
		GameObject tree = Host.Prefab (make ("PlayerTree"));
		tree.AddComponent<PlayerTree> ();

		GameObject cabin = make ("Cabin");
		GameObject playerObject = make ("Player", tag: "Player");
		playerObject.AddComponent<CharacterController> ();
		Player player = playerObject.AddComponent<Player> ();
		player.startPosition = cabin.transform.position;
		player.playerFire = fire;
		player.pickUpLogSound = clip ("pickUpLog");
		player.putDownLogSound = clip ("putDownLog");
		player.pickUpSeedSound = clip ("pickUpSeed");
		player.plantTreeSound = clip ("plantTree");
		player.spawnSound = clip ("spawn");
		// Parented to the Player so it follows walk and move; status reads its local yaw and pitch
		// as the view.
		GameObject mainCamera = make ("Main Camera", 0, 1.6f, 0, "MainCamera", playerObject);
		mainCamera.AddComponent<MouseLook> ();
		foreach (GameObject camera in new[] { mainCamera, make ("LoseCamera", 0, 10, -20), make ("WinCamera", -60, 15, -30) }) {
			camera.AddComponent<Camera> ();
			camera.AddComponent<AudioListener> ();
		}
		make ("SFX").AddComponent<AudioSource> ();

		GameState state = make ("GameState").AddComponent<GameState> ();
		state.maxPlayerTrees = 2;
		state.snowman = snowman;
		state.gameOverSpawn1 = make ("GameOverSpawn1", 30, 0, 0);
		state.gameOverSpawn2 = make ("GameOverSpawn2", -30, 0, 0);
		state.gameOverSpawn3 = make ("GameOverSpawn3", 0, 0, -30);
		state.gameOverCabinLocation = cabin;
		state.giftDrop = new[] { Host.Prefab (make ("RedGift")), Host.Prefab (make ("GreenGift")) };
		state.giftSound = clip ("gift");

		foreach (string name in new[] { "Seeds_UI", "Logs_UI", "GameOverText" }) {
			make (name).AddComponent<Text> ();
		}
		foreach (string name in new[] { "Life_1", "Life_2", "Life_3" }) {
			make (name).AddComponent<Animator> ();
		}
		// Hidden at alpha 0; status shows GameOverText only once this alpha is exactly 1.
		CanvasGroup gameOverScreen = make ("UI_GameOver").AddComponent<CanvasGroup> ();
		gameOverScreen.alpha = 0;
		gameOverScreen.interactable = gameOverScreen.blocksRaycasts = false;
		make ("quitButton", parent: gameOverScreen.gameObject);

		for (int i = 0; i < 3; i++) {
			make ("LogStack", 10 + 3 * i, 0, -5).AddComponent<LogStack> ();
		}
		make ("MagicChest", -10, 0, -5).AddComponent<MagicChest> ().pickUpSound = clip ("chest");
		for (int i = 1; i <= 2; i++) {
			// Plot 1 sits at x = 20 and gets spawn zones at (45, 0, 20) and (20, 0, -20).
			float x = i == 1 ? 20 : -20;
			GameObject ground = make ("PlowedGround" + i, x, 0, 20);
			make ("Point light", x, 4, 20, parent: ground);
			PlowedGround plowedGround = ground.AddComponent<PlowedGround> ();
			plowedGround.playerTree = tree;
			plowedGround.snowman = snowman;
			plowedGround.spawnZones = new[] { make ("SpawnZone", x + 25, 0, 20), make ("SpawnZone", x, 0, -20) };
		}
		make ("DarkZone", 0, 0, 60).AddComponent<FogZone> ();
		make ("LightZone", 0, 0, -10).AddComponent<FogZone> ().goLight = true;
		GameObject leaves = make ("Leaves", 0, 3, 10);
		leaves.AddComponent<Renderer> ();
		leaves.AddComponent<BillboardLaub> ();
		make ("FpsCounter").AddComponent<FpsCounter> ();
	}

	public static string command (string line) {
		// A blank line has no first word, so FirstOrDefault gives null and usage is returned; name
		// rejoins the remaining words with single spaces.
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		string name = string.Join (" ", words.Skip (1));
		GameObject player = GameObject.Find ("Player");
		CharacterController controller = player.GetComponent<CharacterController> ();
		try {
			switch (words.FirstOrDefault ()) {
			case "walk":
				GameObject target = GameObject.Find (name);
				if (!target) {
					return "nothing named " + name;
				}
				// A disabled controller means the player has no control, so walk and move change
				// nothing, though a frame still runs.
				if (controller.enabled) {
					player.transform.position = target.transform.position;
					// Nothing raises triggers from movement, so OnTriggerEnter is sent by hand to
					// the target's MonoBehaviours, with the controller as the collider.
					Host.Send (target, "OnTriggerEnter", controller);
				}
				break;
			case "move":
				if (controller.enabled) {
					// Fewer than three numbers raise IndexOutOfRangeException and a bad number
					// raises FormatException; both become usage below.
					player.transform.position = new Vector3 (number (words[1]), number (words[2]), number (words[3]));
				}
				break;
			case "fire":
				// Host.Frame clears buttons, keys and axes at its end, so this input reaches only
				// the frame run at the end of this command.
				Host.buttons.Add ("Fire1");
				break;
			case "key":
				// A name that is not a KeyCode makes Enum.Parse throw ArgumentException, which
				// gives usage.
				Host.keys.Add (Enum.Parse<KeyCode> (name));
				break;
			case "look":
				Host.axes["Mouse X"] = number (words[1]);
				Host.axes["Mouse Y"] = number (words[2]);
				break;
			case "wait":
				// Runs round(seconds / fixedDeltaTime) - 1 frames here, plus the final frame
				// below. For wait 1 at 0.02 that is 49 + 1 = 50 frames; zero or negative seconds
				// still run the one final frame.
				for (int i = 1; i < Math.Round (number (name) / Time.fixedDeltaTime); i++) {
					Host.Frame ();
				}
				break;
			case "click":
				if (!buttons.Contains (name)) {
					return usage;
				}
				Host.Send (GameObject.Find ("GameState"), name);
				break;
			default:
				return usage;
			}
		} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) {
			return usage;
		}
		Host.Frame ();
		return status ();
	}

	/// <summary>
	/// Parsed with the invariant culture, so 1.5 reads the same in every locale.
	/// </summary>
	static float number (string word) { return float.Parse (word, CultureInfo.InvariantCulture); }

	static string text (string name) { return GameObject.Find (name).GetComponent<Text> ().text; }

	public static string status () {
		GameObject player = GameObject.Find ("Player");
		GameObject[] snowmen = GameObject.FindGameObjectsWithTag ("Enemy");
		Vector3 view = GameObject.Find ("Main Camera").transform.localEulerAngles;
		Color fog = RenderSettings.fogColor;
		// Null entries are dropped. Dead snowmen are those whose last Animator trigger was die,
		// and trees counts PlayerTree objects in Host.scene whether they are live or not.
		string shown = string.Join (" | ", new[] {
			text ("Seeds_UI"), text ("Logs_UI"), "lives " + player.GetComponent<Player> ().getLivesLeft (),
			player.GetComponent<CharacterController> ().enabled ? null : "no control",
			Host.labels.Count == 0 ? null : string.Join (" ", Host.labels),
			string.Format (CultureInfo.InvariantCulture, "fog {0:0.00} {1:0.00} {2:0.00} {3:0.000}", fog.r, fog.g, fog.b, RenderSettings.fogDensity),
			"camera " + new[] { "Main Camera", "LoseCamera", "WinCamera" }.First (c => GameObject.Find (c).GetComponent<Camera> ().enabled),
			string.Format (CultureInfo.InvariantCulture, "view {0:0} {1:0}", view.y, view.x),
			"leaves " + (GameObject.Find ("Leaves").GetComponent<Renderer> ().enabled ? "shown" : "hidden"),
			"snowmen " + snowmen.Length + " (dead " + snowmen.Count (g => g.GetComponent<Animator> ().trigger == "die") + ")",
			"trees " + Host.scene.Count (g => g.GetComponent<PlayerTree> () != null),
			Cursor.lockState == CursorLockMode.Locked ? "cursor locked" : null,
			GameObject.Find ("UI_GameOver").GetComponent<CanvasGroup> ().alpha == 1 ? text ("GameOverText") : null,
			Host.log.Count > 0 ? "heard " + string.Join (", ", Host.log) : null,
			Host.url == null ? null : "opened " + Host.url
		}.Where (s => s != null));
		// Clearing these makes each report list only the sounds heard and the URL opened since the
		// previous report.
		Host.log.Clear ();
		Host.url = null;
		return shown;
	}
}
