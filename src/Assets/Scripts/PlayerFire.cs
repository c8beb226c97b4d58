using UnityEngine;

public class PlayerFire : MonoBehaviour {

	float creationTime;
	public float duration;
	bool burnedOut = false;

	// Use this for initialization
	void Start () {
		this.creationTime = Time.time;
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		if (!burnedOut && Time.time > this.creationTime + this.duration) {
			burnedOut = true;
			Destroy(transform.Find("Point light_Fire").gameObject); //light
			Destroy(transform.Find("TorchEffect").gameObject); //burning particle effect
			transform.Find("CamFire01").gameObject.GetComponent<AudioSource>().Stop(); //sound
		}
	}

	public bool isBurning(){
		return !burnedOut;
	}
}
