/*
 * Blends the global fog colour and density from a start value to a target over duration seconds,
 * stepped in FixedUpdate. GoLight and GoDark switch between the sky presets and use isLight to
 * ignore repeated requests, while gameLost and gameWon start from the current fog. Each of these
 * resets t and sets transitioning, which stays set until the colour reaches its target.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class FogController : MonoBehaviour {

	public Color skyDark;
	public Color skyLight;
	public Color skyLostColor;
	public Color skyWonColor;

	private float t = 0f;
	public float duration = 5f;
	private Color targetColor;
	private float targetDensity;
	private bool transitioning = false;
	private Color startingColor;
	private float startingDensity;

	private bool isLight = true;

	public void gameLost(){
		startingColor = RenderSettings.fogColor;
		startingDensity = RenderSettings.fogDensity;
		targetColor = skyLostColor;
		targetDensity = 0.075f;
		transitioning = true;
		t = 0f;
	}

	public void gameWon(){
		RenderSettings.ambientIntensity = 0.6f;
		startingColor = RenderSettings.fogColor;
		startingDensity = RenderSettings.fogDensity;
		targetColor = skyWonColor;
		targetDensity = 0.01f;
		transitioning = true;
		t = 0f;
	}

	public void GoLight(){
		if (!isLight) {
			t = 0f;
			startingColor = skyDark;
			targetColor = skyLight;
			startingDensity = 0.2f;
			targetDensity = 0.05f;
			transitioning = true;
			isLight = true;
		}
	}

	public void GoDark(){
		if (isLight) {
			t = 0f;
			startingColor = skyLight;
			targetColor = skyDark;
			startingDensity = 0.05f;
			targetDensity = 0.2f;
			transitioning = true;
			isLight = false;
		}
	}

	void transitionCompleted(){
		transitioning = false;
	}

	void FixedUpdate () {
		if (transitioning) {
			// With duration 5 and a 0.02 s step, t grows by 0.004, so about 250 steps reach 1;
			// Lerp clamps t, so the target is then held exactly.
			t += Time.fixedDeltaTime / duration;
			RenderSettings.fogColor = Color.Lerp(startingColor, targetColor, t);
			RenderSettings.fogDensity = Mathf.Lerp (startingDensity, targetDensity, t);
			if(RenderSettings.fogColor == targetColor){
				transitionCompleted();
			}
		}
	}
}
