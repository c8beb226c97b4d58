/*
 * Gives the entering player one seed while they hold fewer than maxSeeds; the chest is not
 * destroyed, so it can be used again.
 */
using UnityEngine;

public class MagicChest : MonoBehaviour {
	public AudioClip pickUpSound;

	void OnTriggerEnter(Collider other){
		if (other.tag == "Player") {
			if(other.GetComponent<Player>().getNumberOfSeeds() < other.GetComponent<Player>().maxSeeds ){
				other.GetComponent<Player>().addSeed();
			}
		}
	}
}
