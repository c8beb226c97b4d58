/*
 * Enemy that chases the object named Player with a NavMeshAgent and refreshes its destination at
 * most once per pathUpdateLimit seconds. While it is alive, each physics step plays spaced random
 * idle sounds and drives the walk animation. It attacks when within attackDistance on the
 * horizontal plane and dies when a burning PlayerFire is within fireKillDistance. attackPlayer
 * stops the agent and sets attacking, and only attackFinished clears that flag and resumes
 * movement, so no new attack starts until it runs. Falling below underY destroys the object.
 */
using UnityEngine;

public class Snowman : MonoBehaviour {
	public AudioClip idle1;
	public AudioClip idle2;
	public AudioClip aggro;
	public AudioClip attack;
	public AudioClip die;
	
	AudioSource sfx;
	float lastIdleSound;
	float idleSoundMinimumSpacing = 3f;
	Animator anim;
	bool dead = false;
	bool attacking = false;
	GameObject player;
	float lastPathUpdateTime;
	float pathUpdateLimit = 1f;
	public float attackDistance;
	public float fireKillDistance;
	float underY = -35f; //when snowman falls under world

	NavMeshAgent agent;

	// Use this for initialization
	void Start () {
		this.sfx = this.gameObject.GetComponent<AudioSource>();
		this.anim = this.gameObject.GetComponent<Animator>();
		player = GameObject.Find ("Player");
		agent = this.GetComponent<NavMeshAgent> ();
		agent.destination = player.transform.position;
	}
	
	void FixedUpdate () {
		if (!dead) {
			idleSound();
			move();
			checkForFire();
			if(Time.time > lastPathUpdateTime + pathUpdateLimit){
				lastPathUpdateTime = Time.time;
				agent.destination = player.transform.position;
			}
		}

		// This check also runs when the snowman is dead, so a body falling through the world is
		// still removed.
		if (this.transform.position.y < underY) {
			dead = true;
			Destroy(this.gameObject);
		}
	}

	void checkForFire() {
		//loop to find burning fires
		//if fire is close to snowman then kill it
		GameObject[] playerFires = GameObject.FindGameObjectsWithTag ("PlayerFire");

		foreach (GameObject fire in playerFires) {
			if (Vector3.Distance (this.transform.position, fire.transform.position) < this.fireKillDistance && fire.GetComponent<PlayerFire>().isBurning()) {
				this.kill();
			}
		}
	}

	void move(){
		float animationSpeed = 0f;
		if (agent.velocity != Vector3.zero) {
			animationSpeed = 0.5f;
		}
		anim.SetFloat("speed", animationSpeed);

		// The distance ignores height, so a player above or below the snowman still counts as in
		// range.
		float distanceToPlayerXZ = Vector2.Distance(new Vector2(this.transform.position.x,this.transform.position.z), new Vector2(player.transform.position.x,player.transform.position.z));

		// The attacking flag stops the attack from restarting on every step while the player stays
		// close.
		if (distanceToPlayerXZ < this.attackDistance && !attacking) {
			attackPlayer ();
		}

		if (distanceToPlayerXZ < this.attackDistance) {
			transform.LookAt(player.transform.position);
		}
	}

	void attackPlayer(){
		player.GetComponent<Player>().underAttack(this.gameObject);
		attacking = true;
		agent.Stop (); //stop moving
		this.transform.LookAt (player.transform.position);
		this.anim.SetTrigger ("attack");
		sfx.PlayOneShot(attack);
	}

	public void attackFinished(){
		attacking = false;
		agent.Resume();
	}

	void idleSound(){
		if (Time.time > lastIdleSound + idleSoundMinimumSpacing) {
			//pick random idle sound
			if (Random.Range (0f, 1f) > 0.5f) {
				this.sfx.PlayOneShot (this.idle1);
			} else {
				this.sfx.PlayOneShot (this.idle2);
			}
			// The gap is measured from this time, and the next gap is rerolled to between 2 and 8
			// seconds.
			lastIdleSound = Time.time;

			//pick random amount of seconds until next idle sound
			this.idleSoundMinimumSpacing = Random.Range (2f, 8f);
		}
	}

	public void kill(){
		this.sfx.PlayOneShot (this.die);
		agent.Stop ();
		dead = true;
		this.anim.SetTrigger ("die");
	}
}
