/*
 * Trigger volume that switches the fog controller, found by object name, to light or dark when the
 * Player-tagged collider enters.
 */
using UnityEngine;

public class FogZone : MonoBehaviour {

	public bool goLight;

	FogController fogController;

	void Start(){
		this.fogController = GameObject.Find ("FogController").GetComponent<FogController> ();
	}

	void OnTriggerEnter(Collider other){
		if (other.tag == "Player") {
			if(this.goLight){
				fogController.GoLight();
			}else{
				fogController.GoDark();
			}
		}
	}
}
