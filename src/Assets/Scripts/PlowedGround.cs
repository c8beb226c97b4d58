/*
 * A trigger plot that plants a tree once, when a player carrying a seed enters. It takes the seed,
 * parents the new tree to itself, spawns one snowman at each spawn zone and removes its spotlight.
 * After that, treePlanted makes any later entry do nothing.
 */
using UnityEngine;

public class PlowedGround : MonoBehaviour {

	public GameObject playerTree;
	public GameObject snowman;
	public GameObject[] spawnZones;
	bool treePlanted = false;

	void OnTriggerEnter(Collider other){
		if (other.tag == "Player") {
			Player player = other.GetComponent<Player> ();
			if (!treePlanted && player.getNumberOfSeeds () > 0) {
				player.removeSeed ();
				treePlanted = true;
				GameObject newPlayerTree = (GameObject) Instantiate (this.playerTree, this.transform.position, Quaternion.identity);
				newPlayerTree.transform.SetParent (this.gameObject.transform);
				spawnMonsters ();
				Destroy (this.transform.Find ("Point light").gameObject); //destroy spotlight on plowed ground
			}
		}
	}

	void spawnMonsters(){
		foreach (GameObject spawnZone in this.spawnZones) {
			Instantiate (this.snowman, spawnZone.transform.position, Quaternion.identity);
		}
	}
}
