/*
 * Grows the tree uniformly from startingScale to targetScale over duration seconds, then reports
 * one grown tree to the GameState object.
 */
using UnityEngine;

public class PlayerTree : MonoBehaviour {

	float t = 0f;
	public float startingScale = 10f;
	public float targetScale = 35f;
	public float duration = 5f;
	bool isFullyGrown = false;

	void Start () {
		this.t = 0f;
		this.transform.localScale = new Vector3 (startingScale,startingScale,startingScale);
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		if (!isFullyGrown) {
			t += Time.fixedDeltaTime / duration;
			float currScale = Mathf.Lerp (startingScale, targetScale, t);
			Vector3 newScale = new Vector3 (currScale,currScale,currScale);
			this.transform.localScale = newScale;
			// Mathf.Lerp clamps t to 1, so the scale lands exactly on targetScale, and
			// isFullyGrown then stops any further growth or reporting.
			if(currScale == targetScale){
				treeFullyGrown();
			}
		}
	}

	void treeFullyGrown(){
		this.isFullyGrown = true;
		GameObject.Find ("GameState").GetComponent<GameState> ().addTree ();
	}
}
