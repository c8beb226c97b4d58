/*
 * Holds the player's seeds, logs and lives, and rewrites the HUD text after each change.
 * FixedUpdate places fires on Fire1, respawns the player after a fall below underY, and turns them
 * toward an attacker. underAttack freezes movement and schedules respawn, which costs a life
 * through loseLife. Losing the last life calls GameState.loseGame, and the rest of respawn then
 * runs only if the game continues.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.Characters.FirstPerson;
using UnityStandardAssets.ImageEffects;

public class Player : MonoBehaviour {
	public Vector3 startPosition;
	public int seeds = 0;
	public int logs = 0;
	public int livesLeft;
	public int maxLogs = 2;
	public int maxSeeds = 1;
	bool beingAttacked = false;
	GameObject attacker = null;
	public GameObject playerFire;
	float lastFireCreationTime;
	public AudioClip pickUpLogSound;
	public AudioClip putDownLogSound;
	public AudioClip pickUpSeedSound;
	public AudioClip plantTreeSound;
	public AudioClip spawnSound;
	AudioSource sfx;

	GameState gameState;

	float underY = -35f; //when player falls under world

	// Use this for initialization
	void Start () {
		this.updateHUD();
		// This overrides any inspector value. The life-icon animations in loseLife assume three
		// lives, named Life_3 down to Life_1.
		this.livesLeft = 3;
		sfx = GameObject.Find("SFX").GetComponent<AudioSource>();
		gameState = GameObject.Find("GameState").GetComponent<GameState>();
		sfx.PlayOneShot(spawnSound);

		//start at cabin
		this.transform.position = this.startPosition;
	}

	public void respawn(){
		this.loseLife ();

		if (!gameState.isGameOver ()) {
			GameObject.Find ("FogController").GetComponent<FogController>().GoLight();
			//go back to cabin
			this.transform.position = this.startPosition;
			sfx.PlayOneShot(spawnSound);
			this.GetComponent<CharacterController>().enabled = true;

			// The attacking snowman is released before the references are cleared, so it can stop
			// its attack.
			if(beingAttacked && attacker != null){
				attacker.GetComponent<Snowman>().attackFinished();
			}
			
			beingAttacked = false;
			attacker = null;
			this.transform.rotation = Quaternion.Euler(new Vector3(0,0,0));
		}
	}

	void FixedUpdate () {
		if (!gameState.isGameOver()) {
			bool thrown = CrossPlatformInputManager.GetButton ("Fire1");
			if (thrown) {
				createFire ();
			}

			Vector3 currentPosition = this.transform.position;

			if (currentPosition.y < underY) {
				respawn ();
			}

			if (beingAttacked && attacker != null) {
				Quaternion rotateTowards = Quaternion.LookRotation ((this.attacker.transform.position - this.transform.position).normalized);
				// Slerp moves a fraction of deltaTime*12 of the remaining angle each step, about
				// 0.24 at a 0.02-second step, so the view eases toward the attacker.
				transform.rotation = Quaternion.Slerp (transform.rotation, rotateTowards, Time.deltaTime * 12);
			}
		} else {
			// Disabling the controller on every step after game over keeps the player from moving.
			this.GetComponent<CharacterController>().enabled = false;
		}
	}

	public void underAttack(GameObject snowman) {
		// While an attack is in progress, further attackers are ignored until respawn clears the
		// flag 1.5 seconds later.
		if(!beingAttacked){
			beingAttacked = true;
			attacker = snowman;
			this.GetComponent<CharacterController>().enabled = false;
			Invoke("respawn",1.5f);
		}
	}

	public void createFire() {
		// There is a two-second cooldown between fires. Because lastFireCreationTime starts at 0,
		// the first fire is possible after two seconds of play.
		if (this.logs > 0 &&  Time.time > lastFireCreationTime + 2f) {
			sfx.PlayOneShot (putDownLogSound);
			this.removeLog();
			lastFireCreationTime = Time.time;
			Vector3 playerFirePosition = this.transform.position + (this.transform.forward * 1.2f); //fire will spawn in front of player
			Instantiate (playerFire, playerFirePosition, Quaternion.identity);
		}
	}

	public int getLivesLeft(){
		return this.livesLeft;
	}

	public void loseLife(){
		this.seeds = 0;
		this.logs = 0;
		this.updateHUD();
		// Inventory is emptied before the decrement. Going from 3 to 2 animates Life_3, and from 1
		// to 0 animates Life_1 and ends the game; the <= check also covers any further calls.
		this.livesLeft--;
		if(this.livesLeft == 2){
			GameObject.Find("Life_3").GetComponent<Animator>().SetTrigger("lostLife");
		}else if(this.livesLeft == 1){
			GameObject.Find("Life_2").GetComponent<Animator>().SetTrigger("lostLife");
		}else if(this.livesLeft <= 0){
			GameObject.Find("Life_1").GetComponent<Animator>().SetTrigger("lostLife");
			gameState.loseGame();
		}
	}

	//called by magic chest
	public void addSeed(){
		sfx.PlayOneShot (pickUpSeedSound);
		// The seed count is set to the maximum rather than incremented, so repeated pickups never
		// exceed maxSeeds.
		this.seeds = this.maxSeeds;
		this.updateHUD();
	}

	//called by plowed ground
	public void removeSeed(){
		this.seeds--;
		sfx.PlayOneShot (plantTreeSound);
		this.updateHUD();
	}

	public void addLog(){
		this.logs++;
		sfx.PlayOneShot (pickUpLogSound);
		this.updateHUD();
	}

	public void removeLog(){
		this.logs--;
		this.updateHUD();
	}

	public int getNumberOfLogs() {
		return this.logs;
	}

	public int getNumberOfSeeds(){
		return this.seeds;
	}

	void updateHUD(){
		GameObject.Find("Seeds_UI").GetComponent<Text>().text = "Seeds: " + this.seeds + "/" + this.maxSeeds;
		GameObject.Find("Logs_UI").GetComponent<Text>().text = "Logs: " + this.logs + "/" + this.maxLogs;
	}
}
