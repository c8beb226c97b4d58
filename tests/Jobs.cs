/*
 * Drives the game through the text commands Scene.command accepts (walk, move, wait, fire, key,
 * look, click) and checks the status line it returns, plus objects found in Host.scene. The
 * constructor rebuilds the scene and runs one frame, and xUnit makes a new instance for each test,
 * so every test starts from the initial state. The helpers chain commands, poll game time until
 * some text appears, and look objects up by name. Parallel runs are disabled because every test
 * goes through the static Host, Scene, Application and Cursor members.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each job of the game, played through the example's scene and commands.
public class Jobs {
	public Jobs () {
		Host.Start (Scene.build);
		Host.Frame ();
	}

	/// <summary>
	/// Runs the commands in order and returns only the last command's output, or null when no
	/// command is given.
	/// </summary>
	static string run (params string[] commands) {
		string shown = null;
		foreach (string command in commands) {
			shown = Scene.command (command);
		}
		return shown;
	}

	/// <summary>
	/// Polls in 0.1-second steps at most 300 times, which is 30 seconds of game time. It
	/// concatenates every output, so text that showed in any step is kept. If the text never
	/// appears, the whole trace is still returned, so the caller's assertion shows it.
	/// </summary>
	static string waitFor (string text) {
		string seen = "";
		for (int i = 0; i < 300 && !seen.Contains (text); i++) {
			seen += run ("wait 0.1");
		}
		return seen;
	}

	static T find<T> (string name) where T : Component { return GameObject.Find (name).GetComponent<T> (); }
	/// <summary>
	/// Matches names exactly, so it counts duplicates of one object, such as the several LogStack
	/// objects seen after a restart.
	/// </summary>
	static int count (string name) { return Host.scene.Count (g => g.name == name); }
	static Vector3 position (string name) { return GameObject.Find (name).transform.position; }

	[Fact]
	public void collectLogs () {
		// Logs hold two. The third walk at full capacity plays no sound, and the stack object
		// stays after each pickup.
		Assert.Contains ("Logs: 1/2 | lives 3", run ("walk LogStack"));
		Assert.Contains ("heard pickUpLog", run ("walk LogStack"));
		Assert.Equal (1, count ("LogStack"));
		Assert.DoesNotContain ("heard", run ("walk LogStack"));
		Assert.Equal (1, count ("LogStack"));
	}

	[Fact]
	public void collectSeed () {
		Assert.Contains ("Seeds: 1/1 | Logs: 0/2 | lives 3", run ("walk MagicChest"));
		Assert.DoesNotContain ("heard", run ("walk MagicChest"));
		Assert.Equal (1, count ("MagicChest"));
	}

	[Fact]
	public void plantTree () {
		Assert.Contains ("snowmen 0 (dead 0) | trees 0", run ("walk PlowedGround1"));
		Assert.Contains ("Seeds: 0/1", run ("walk MagicChest", "walk PlowedGround1"));
		Transform ground = GameObject.Find ("PlowedGround1").transform, tree = ground.Find ("PlayerTree");
		Assert.Null (ground.Find ("Point light"));
		Assert.InRange (tree.localScale.x, 10, 10.2f);
		// Walking a seed to ground that already holds a tree leaves the seed in hand.
		Assert.Contains ("Seeds: 1/1", run ("walk MagicChest", "walk PlowedGround1"));
		// About five seconds after planting, the tree reaches its full height of 35 and two
		// snowmen appear.
		Assert.Contains ("snowmen 2 (dead 0) | trees 1", run ("wait 5.1"));
		Assert.Equal (35, tree.localScale.y);
		Assert.Equal (2, count ("Snowman"));
	}

	[Fact]
	public void lightFire () {
		// A fire is refused right after a pickup and 1 s after a fire, but accepted after waits of
		// 2 s and 2.1 s. Each accepted fire puts down one log.
		Assert.Contains ("Logs: 2/2", run ("walk LogStack", "walk LogStack", "fire"));
		Assert.Contains ("Logs: 1/2 | lives 3 | FPS : 51.00 | fog 0.60 0.60 0.70 0.050 | camera Main Camera | view 0 0 | leaves shown | snowmen 0 (dead 0) | trees 0 | heard putDownLog", run ("wait 2", "fire"));
		Assert.Contains ("Logs: 1/2", run ("wait 1", "fire"));
		Assert.Contains ("Logs: 0/2", run ("wait 1.1", "fire", "wait 2.1", "fire"));
		GameObject fire = GameObject.Find ("PlayerFire");
		Assert.Equal (2, GameObject.FindGameObjectsWithTag ("PlayerFire").Length);
		// The fire is placed 1.2 units ahead of the player on z, within three decimal places.
		Assert.Equal (1.2f, fire.transform.position.z - position ("Player").z, 3);
		// After 15 seconds the fire is out: its light and effect are removed and its sound stops.
		run ("wait 15");
		Assert.False (fire.GetComponent<PlayerFire> ().isBurning ());
		Assert.Null (fire.transform.Find ("Point light_Fire"));
		Assert.Null (fire.transform.Find ("TorchEffect"));
		Assert.False (fire.transform.Find ("CamFire01").GetComponent<AudioSource> ().isPlaying);
	}

	[Fact]
	public void snowmenHunt () {
		// The dark zone and planting are needed first so that snowmen exist and start walking at
		// animator speed 0.5.
		string hunt = run ("walk DarkZone", "wait 5", "walk LogStack", "walk MagicChest", "walk PlowedGround1") + run ("wait 1");
		Assert.All (GameObject.FindGameObjectsWithTag ("Enemy"), g => Assert.Equal (0.5f, g.GetComponent<Animator> ().floats["speed"]));
		hunt += waitFor ("no control");
		Assert.Contains ("idle", hunt);
		Assert.Contains ("Snowman attack, attack", hunt);
		run ("wait 1");
		Assert.Equal (90, GameObject.Find ("Player").transform.localEulerAngles.y, 0);
		Assert.Contains ("Seeds: 0/1 | Logs: 0/2 | lives 2 | FPS", waitFor ("Life_3 lostLife"));
		// Losing a life empties the inventory and puts the player back at the origin. About a
		// second later the snowmen move again, and the normal fog returns.
		Assert.Equal (Vector3.zero, position ("Player"));
		run ("wait 1.1");
		Assert.All (GameObject.FindGameObjectsWithTag ("Enemy"), g => Assert.True (g.GetComponent<NavMeshAgent> ().velocity != Vector3.zero));
		Assert.Contains ("fog 0.60 0.60 0.70 0.050", run ("wait 4"));
	}

	[Fact]
	public void fireKillsSnowmen () {
		Assert.Contains ("lives 3 | FPS : 51.00 | fog 0.60 0.60 0.70 0.050 | camera Main Camera | view 0 0 | leaves hidden | snowmen 2 (dead 2)", run ("walk LogStack", "walk MagicChest", "wait 2", "walk PlowedGround1", "fire", "wait 11"));
	}

	[Fact]
	public void burntOutFireKillsNoSnowman () {
		// The fire is lit away from the player's path and waited out past its 15-second burn, so
		// the snowmen spawned afterwards survive.
		run ("walk LogStack", "wait 2", "move 20 0 19", "fire", "wait 15.5", "walk MagicChest", "walk PlowedGround1");
		Assert.Contains ("snowmen 2 (dead 0)", waitFor ("no control"));
	}

	[Fact]
	public void fallOutOfTheWorld () {
		Assert.Contains ("Seeds: 0/1 | Logs: 0/2 | lives 2 |", run ("walk MagicChest", "walk LogStack", "move 5 -40 5"));
		Assert.Equal (Vector3.zero, position ("Player"));
		run ("walk MagicChest", "walk PlowedGround1");
		// A snowman dropped to y -40 is removed within one short step, leaving one.
		GameObject.Find ("Snowman").transform.position = new Vector3 (0, -40, 0);
		Assert.Contains ("snowmen 1 (dead 0)", run ("wait 0.02"));
	}

	[Fact]
	public void loseOnce () {
		Assert.Contains ("Life_2 lostLife", run ("move 0 -40 0", "move 0 -40 0"));
		string lost = run ("move 0 -40 0");
		Assert.Contains ("lives 0 |", lost);
		Assert.Contains ("camera LoseCamera", lost);
		Assert.Contains ("Game over | heard Life_1 lostLife", lost);
		Assert.False (find<Camera> ("Main Camera").enabled || find<AudioListener> ("Main Camera").enabled || find<AudioListener> ("WinCamera").enabled);
		CanvasGroup screen = find<CanvasGroup> ("UI_GameOver");
		Assert.True (screen.alpha == 1 && screen.interactable && screen.blocksRaycasts && Cursor.visible);
		string over = run ("wait 20");
		Assert.Contains ("no control", over);
		Assert.Contains ("fog 0.40 0.10 0.10 0.075", over);
		Assert.Equal (24, count ("Snowman"));

		// A second loseGame, and a winGame after it, change nothing: the lose camera, the snowman
		// count and the text stay as they were.
		find<GameState> ("GameState").loseGame ();
		find<GameState> ("GameState").winGame ();
		Assert.Contains ("camera LoseCamera", run ("wait 20"));
		Assert.Equal (24, count ("Snowman"));
		Assert.Equal ("Game over", find<Text> ("GameOverText").text);
	}

	[Fact]
	public void winOnce () {
		run ("walk MagicChest", "walk PlowedGround1", "walk MagicChest", "walk PlowedGround2");
		string won = waitFor ("WinCamera");
		Assert.Contains ("snowmen 4 (dead 4) | trees 2 | Congratulations, you've saved Christmas! | heard ", won);
		Assert.Contains ("die, Snowman die", won);
		Assert.Equal (0.6f, RenderSettings.ambientIntensity);
		string gifts20 = run ("wait 20");
		Assert.Contains ("fog 0.90 0.90 1.00 0.010 | camera WinCamera", gifts20);
		Assert.Contains ("trees 2 | Congratulations, you've saved Christmas! | heard gift", gifts20);
		GameObject[] gifts = Host.scene.Where (g => g.name.EndsWith ("Gift")).ToArray ();
		Assert.Equal (98, gifts.Length);
		// Every gift starts at height 20 with a box collider and a mass between 1 and 5.
		Assert.All (gifts, g => Assert.True (g.transform.position.y == 20 && g.GetComponent<BoxCollider> () && g.GetComponent<Rigidbody> ().mass is >= 1 and <= 5));
		find<GameState> ("GameState").winGame ();
		find<GameState> ("GameState").loseGame ();
		Assert.Contains ("camera WinCamera", run ("wait 20"));
		Assert.Equal (98, Host.scene.Count (g => g.name.EndsWith ("Gift")));
	}

	[Fact]
	public void fogZones () {
		Assert.Contains ("fog 0.60 0.60 0.70 0.050", run ("walk LightZone", "wait 1"));
		// The dark fog needs both dark-zone visits plus 5.1 s in total. Leaving it for the light
		// zone brings the normal fog back within 5.1 s.
		Assert.Contains ("fog 0.10 0.10 0.15 0.200", run ("walk DarkZone", "wait 3", "walk DarkZone", "wait 2.1"));
		Assert.Contains ("fog 0.60 0.60 0.70 0.050", run ("walk LightZone", "wait 5.1"));
	}

	[Fact]
	public void gameOverMenu () {
		run ("walk LogStack", "move 0 -40 0", "walk LogStack");
		Assert.Contains ("Seeds: 0/1 | Logs: 0/2 | lives 3 |", run ("click restartGame"));
		Assert.Equal (3, count ("LogStack"));
		Assert.Contains ("opened http://www.pelviria.com", run ("click openWebsite"));
		Assert.Contains ("cursor locked", run ("click lockCursor"));
		Assert.False (Cursor.visible);
		Assert.DoesNotContain ("cursor locked", run ("click unlockCursor"));
		Assert.True (Cursor.visible && !Host.quit);
		run ("click quitGame");
		Assert.True (Host.quit);
	}

	[Fact]
	public void quitButtonHiddenOnWebGL () {
		Assert.NotNull (GameObject.Find ("quitButton"));
		Application.platform = RuntimePlatform.WebGLPlayer;
		Host.Start (Scene.build);
		Host.Frame ();
		// The platform is reset right after the build because it is static and would leak into
		// later tests. The button was already left out during the build.
		Application.platform = RuntimePlatform.LinuxPlayer;
		Assert.Null (GameObject.Find ("quitButton"));
	}

	[Fact]
	public void fpsCounter () {
		Assert.Contains ("| FPS : 51.00 |", run ("wait 2.1"));
		// F1 hides the counter, and a second F1 shows it again.
		Assert.DoesNotContain ("FPS", run ("key F1"));
		Assert.Contains ("| FPS : 51.00 |", run ("key F1"));
	}

	[Fact]
	public void mouseLook () {
		MouseLook look = find<MouseLook> ("Main Camera");
		look.axes = MouseLook.RotationAxes.MouseX;
		// The expected values imply 15 degrees per look unit, with y inverted. MouseX ignores y
		// and MouseY ignores x. With both axes, 15 minus 150 would be -135, but the pitch stops at
		// -60, which is shown as 300.
		Assert.Contains ("view 90 0 |", run ("look 6 5"));
		look.axes = MouseLook.RotationAxes.MouseY;
		Assert.Contains ("view 90 15 |", run ("look 6 -1"));
		look.axes = MouseLook.RotationAxes.MouseXAndY;
		Assert.Contains ("view 90 300 |", run ("look 0 10"));
		Assert.Contains ("view 90 315 |", run ("look 0 -1"));
		GameObject lens = new GameObject ("Lens");
		lens.AddComponent<MouseLook> ();
		Rigidbody body = lens.AddComponent<Rigidbody> ();
		run ("wait 0.02");
		// A new MouseLook on an object with a Rigidbody freezes the body's rotation within one
		// step.
		Assert.True (body.freezeRotation);
	}

	[Fact]
	public void leavesFaceTheCamera () {
		Transform leaves = GameObject.Find ("Leaves").transform;
		Assert.Equal (180, leaves.localEulerAngles.y, 3);
		Assert.Contains ("leaves hidden", run ("look 12 0"));
		// Turning alone hides the leaves. After moving 10 units along x they show again and turn
		// to 135 degrees.
		Assert.Contains ("leaves shown", run ("look 12 0", "move 10 0 0"));
		Assert.Equal (135, leaves.localEulerAngles.y, 3);
	}
}
