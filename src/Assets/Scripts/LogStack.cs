/*
 * Pickup that gives the entering player one log and destroys itself, unless the player already
 * holds maxLogs.
 */
using UnityEngine;

public class LogStack : MonoBehaviour {

	void OnTriggerEnter(Collider other){
		if (other.tag == "Player") {
			if(other.GetComponent<Player>().getNumberOfLogs() < other.GetComponent<Player>().maxLogs){
				other.GetComponent<Player>().addLog();
				Destroy(this.gameObject);
			}
		}
	}
}
