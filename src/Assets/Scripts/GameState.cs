/*
 * Tracks how a round ends and switches the scene into its win or loss presentation. Trees counted
 * through addTree end the game as a win once maxPlayerTrees is reached, while loseGame is called
 * from outside. Both outcomes share the gameOver flag, so whichever runs first takes effect and
 * the other becomes a no-op. Each swaps the active camera and listener, tells FogController,
 * schedules spawns with randomly delayed Invoke calls, then shows the game-over canvas whose
 * buttons call restartGame, quitGame or openWebsite.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameState : MonoBehaviour {

	public int numberOfPlayerTrees;
	public int maxPlayerTrees;
	/// <summary>
	/// Set once by loseGame or winGame and never cleared here; Player polls it through isGameOver
	/// to stop input and movement.
	/// </summary>
	bool gameOver = false;
	public GameObject snowman;
	public GameObject gameOverSpawn1;
	public GameObject gameOverSpawn2;
	public GameObject gameOverSpawn3;
	public GameObject gameOverCabinLocation;
	public GameObject[] giftDrop;
	public AudioClip giftSound;
	/// <summary>
	/// Assigned in Start; createGameWonGifts plays through it, so the gift waves depend on Start
	/// having run first.
	/// </summary>
	AudioSource sfx;

	// Use this for initialization
	void Start () {
		this.sfx = GameObject.Find("SFX").GetComponent<AudioSource>();
		// The lose and win cameras start disabled along with their listeners, which leaves Main
		// Camera rendering and a single AudioListener active.
		GameObject.Find("LoseCamera").GetComponent<Camera>().enabled = false;
		GameObject.Find("LoseCamera").GetComponent<AudioListener>().enabled = false;
		GameObject.Find("WinCamera").GetComponent<Camera>().enabled = false;
		GameObject.Find("WinCamera").GetComponent<AudioListener>().enabled = false;
		GameObject.Find("Main Camera").GetComponent<Camera>().enabled = true;
		GameObject.Find("Main Camera").GetComponent<AudioListener>().enabled = true;

		// The quit button is hidden in WebGL builds, so quitGame is not offered there.
		if(Application.platform == RuntimePlatform.WebGLPlayer){
			GameObject.Find("quitButton").SetActive(false);
		}
	}

	public bool isGameOver() {
		return this.gameOver;
	}

	/// <summary>
	/// Because the test is &gt;=, with maxPlayerTrees at 5 the fifth call wins, and a limit of 0 or
	/// less wins on the first call. Later calls reach winGame again but are stopped by the gameOver
	/// guard.
	/// </summary>
	public void addTree() {
		numberOfPlayerTrees++;
		if (numberOfPlayerTrees >= maxPlayerTrees) {
			winGame();
		}
	}

	//called by UI elements
	public void restartGame(){
		// Reloading the current scene creates fresh components, which resets gameOver, the tree
		// count and the camera setup.
		Application.LoadLevel(Application.loadedLevel);
	}

	//called by UI elements
	public void quitGame(){
		Application.Quit();
	}

	//called by UI elements
	public void openWebsite(){
		Application.OpenURL("http://www.pelviria.com");
	}

	public void loseGame() {
		if (!gameOver) {
			gameOver = true;
			GameObject.Find("LoseCamera").GetComponent<Camera>().enabled = true;
			GameObject.Find("LoseCamera").GetComponent<AudioListener>().enabled = true;
			GameObject.Find("WinCamera").GetComponent<Camera>().enabled = false;
			GameObject.Find("WinCamera").GetComponent<AudioListener>().enabled = false;
			GameObject.Find("Main Camera").GetComponent<Camera>().enabled = false;
			GameObject.Find("Main Camera").GetComponent<AudioListener>().enabled = false;
			// Fog switches to its lost state, and the player is moved to the cabin location for
			// the lose camera.
			GameObject.Find ("FogController").GetComponent<FogController> ().gameLost ();
			GameObject.Find ("Player").transform.position = gameOverCabinLocation.transform.position;

			// Each Invoke schedules its own call, so these eight calls produce 24 snowmen, three
			// per call, arriving between 0.5 and 20 seconds later.
			Invoke("createGameLostSnowmen",Random.Range(0.5f,10f));
			Invoke("createGameLostSnowmen",Random.Range(0.5f,10f));
			Invoke("createGameLostSnowmen",Random.Range(0.5f,10f));
			Invoke("createGameLostSnowmen",Random.Range(0.5f,15f));
			Invoke("createGameLostSnowmen",Random.Range(0.5f,15f));
			Invoke("createGameLostSnowmen",Random.Range(0.5f,15f));
			Invoke("createGameLostSnowmen",Random.Range(0.5f,20f));
			Invoke("createGameLostSnowmen",Random.Range(0.5f,20f));

			// This unlocks and shows the cursor so that the restart and quit buttons can be
			// clicked.
			showGameOverUIScreen();
			GameObject.Find("GameOverText").GetComponent<Text>().text = "Game over";
		}
	}

	public void lockCursor(){
		Cursor.lockState = CursorLockMode.Locked;
		Cursor.visible = false;
	}

	public void unlockCursor(){
		Cursor.lockState = CursorLockMode.None;
		Cursor.visible = true;
	}

	void showGameOverUIScreen(){
		unlockCursor ();
		// Setting alpha shows the panel, and interactable with blocksRaycasts lets it receive
		// clicks; all three are needed for usable buttons.
		GameObject.Find ("UI_GameOver").GetComponent<CanvasGroup> ().alpha = 1;
		GameObject.Find ("UI_GameOver").GetComponent<CanvasGroup> ().interactable = true;
		GameObject.Find ("UI_GameOver").GetComponent<CanvasGroup> ().blocksRaycasts = true;
	}

	void createGameLostSnowmen(){
		Instantiate(snowman,gameOverSpawn1.transform.position,Quaternion.identity);
		Instantiate(snowman,gameOverSpawn2.transform.position,Quaternion.identity);
		Instantiate(snowman,gameOverSpawn3.transform.position,Quaternion.identity);
	}

	public void winGame() {
		if (!gameOver) {
			gameOver = true;

			// Every object tagged Enemy is expected to carry a Snowman component, and each is
			// killed when the player wins.
			GameObject[] enemies = GameObject.FindGameObjectsWithTag ("Enemy");
			foreach (GameObject enemy in enemies) {
				enemy.GetComponent<Snowman>().kill();
			}

			GameObject.Find("LoseCamera").GetComponent<Camera>().enabled = false;
			GameObject.Find("LoseCamera").GetComponent<AudioListener>().enabled = false;
			GameObject.Find("WinCamera").GetComponent<Camera>().enabled = true;
			GameObject.Find("WinCamera").GetComponent<AudioListener>().enabled = true;
			GameObject.Find("Main Camera").GetComponent<Camera>().enabled = false;
			GameObject.Find("Main Camera").GetComponent<AudioListener>().enabled = false;
			GameObject.Find ("FogController").GetComponent<FogController> ().gameWon ();

			// The 49 Invoke calls below each run createGameWonGifts once, with delays between 0.5
			// and 20 seconds. With three prefabs in giftDrop, that drops 147 gifts in waves.
			Invoke("createGameWonGifts",Random.Range(0.5f,3f));
			Invoke("createGameWonGifts",Random.Range(0.5f,5f));
			Invoke("createGameWonGifts",Random.Range(0.5f,8f));
			Invoke("createGameWonGifts",Random.Range(0.5f,10f));
			
			Invoke("createGameWonGifts",Random.Range(0.5f,15f));
			Invoke("createGameWonGifts",Random.Range(0.5f,15f));
			Invoke("createGameWonGifts",Random.Range(0.5f,15f));
			Invoke("createGameWonGifts",Random.Range(0.5f,15f));
			Invoke("createGameWonGifts",Random.Range(0.5f,15f));
			Invoke("createGameWonGifts",Random.Range(0.5f,15f));
			Invoke("createGameWonGifts",Random.Range(0.5f,15f));
			Invoke("createGameWonGifts",Random.Range(0.5f,15f));
			Invoke("createGameWonGifts",Random.Range(0.5f,15f));
			Invoke("createGameWonGifts",Random.Range(0.5f,15f));
			Invoke("createGameWonGifts",Random.Range(0.5f,15f));
			Invoke("createGameWonGifts",Random.Range(0.5f,15f));
			
			Invoke("createGameWonGifts",Random.Range(0.5f,5f));
			Invoke("createGameWonGifts",Random.Range(0.5f,8f));
			Invoke("createGameWonGifts",Random.Range(2f,10f));
			Invoke("createGameWonGifts",Random.Range(3f,15f));
			Invoke("createGameWonGifts",Random.Range(4f,15f));
			Invoke("createGameWonGifts",Random.Range(4f,10f));
			Invoke("createGameWonGifts",Random.Range(3f,10f));
			Invoke("createGameWonGifts",Random.Range(3f,10f));
			
			Invoke("createGameWonGifts",Random.Range(0.5f,15f));
			Invoke("createGameWonGifts",Random.Range(0.5f,15f));
			Invoke("createGameWonGifts",Random.Range(0.5f,5f));
			Invoke("createGameWonGifts",Random.Range(0.5f,8f));
			Invoke("createGameWonGifts",Random.Range(2f,10f));
			Invoke("createGameWonGifts",Random.Range(3f,15f));
			Invoke("createGameWonGifts",Random.Range(4f,15f));
			Invoke("createGameWonGifts",Random.Range(4f,10f));
			Invoke("createGameWonGifts",Random.Range(3f,10f));
			Invoke("createGameWonGifts",Random.Range(3f,10f));
			Invoke("createGameWonGifts",Random.Range(3f,10f));
			Invoke("createGameWonGifts",Random.Range(3f,10f));
			Invoke("createGameWonGifts",Random.Range(3f,10f));
			Invoke("createGameWonGifts",Random.Range(2f,10f));
			Invoke("createGameWonGifts",Random.Range(2f,10f));
			Invoke("createGameWonGifts",Random.Range(3f,10f));
			Invoke("createGameWonGifts",Random.Range(3f,10f));
			Invoke("createGameWonGifts",Random.Range(3f,10f));
			Invoke("createGameWonGifts",Random.Range(2f,10f));
			Invoke("createGameWonGifts",Random.Range(2f,10f));
			
			Invoke("createGameWonGifts",Random.Range(0.5f,15f));
			Invoke("createGameWonGifts",Random.Range(0.5f,15f));
			Invoke("createGameWonGifts",Random.Range(0.5f,20f));
			Invoke("createGameWonGifts",Random.Range(0.5f,20f));
			Invoke("createGameWonGifts",Random.Range(0.5f,20f));

			showGameOverUIScreen();
			GameObject.Find("GameOverText").GetComponent<Text>().text = "Congratulations, you've saved Christmas!";
		}
	}

	void createGameWonGifts(){
		// The sound plays once per wave, not once per gift.
		sfx.PlayOneShot (giftSound);
		foreach (GameObject giftPrefab in giftDrop) {
			// Random.Range with int arguments excludes the maximum, so x falls in -82..-37 and z
			// in -37..21, at whole-unit positions, 20 units up.
			Vector3 giftSpawn = new Vector3(Random.Range(-82,-36),20f,Random.Range(-37,22));

			GameObject newGift = (GameObject) Instantiate(giftPrefab,giftSpawn,Quaternion.identity);
			// The Rigidbody makes the gift fall under gravity, and the BoxCollider lets it land on
			// the ground and on other gifts.
			Rigidbody rigidBody = newGift.AddComponent<Rigidbody>();
			newGift.AddComponent<BoxCollider>();

			rigidBody.mass = Random.Range (1f,5f);
		}
	}
}
