/*
 * Turns the object about its vertical axis to face the main camera each frame, and hides its
 * renderer while it sits behind the camera.
 */
using UnityEngine;

public class BillboardLaub : MonoBehaviour {
	
	private Transform mainCamTransform;
	private Transform cachedTransform;
	
	// Use this for initialization
	void Start () {
		this.mainCamTransform = Camera.main.transform;
		this.cachedTransform = this.transform;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(this.mainCamTransform.InverseTransformPoint(this.cachedTransform.position).z < 0){
			this.GetComponent<Renderer>().enabled = false;
			return;
		}
		
		Vector3 lookDir = this.mainCamTransform.position - this.cachedTransform.position;
		// Keeping only the height difference makes LookAt aim at a point level with the object, so
		// it never tilts toward the camera.
		lookDir.x = lookDir.z = 0;
		this.cachedTransform.LookAt(this.mainCamTransform.position - lookDir);
		this.GetComponent<Renderer>().enabled = true;
	}
}
