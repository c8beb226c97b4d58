using UnityEngine;
 
public class FpsCounter : MonoBehaviour {
 
	private int   frame = 0;
	private double   frameStartTime = 0;
	private float  fps = 0;
	bool bShow = false;
 
	void Start () {
		// Frame timer starts now
		frameStartTime = Time.realtimeSinceStartup;
		 
		// Do show FPS ?
		bShow = true;
	}
 
	void Update () {
		frame++;
 
		// Have we exceeded the 1 second frame timer?
		if(Time.realtimeSinceStartup - frameStartTime > 1.0)
		{
			// The count covers a little over a second and is stored whole, so it is shown as a
			// whole number such as 51.00.
			fps = frame;
			frame = 0;
			frameStartTime = Time.realtimeSinceStartup;
		}
 
		// Show FPS instead of stating to the console
		// use F1 as a toggle 
		if(Input.GetKeyDown(KeyCode.F1)) {
			if (bShow) {
				bShow = false;
			} else {
				bShow = true;
			}
		}
	}
 
	void OnGUI () {
		if (bShow) {
			GUI.Label (new Rect (0, 0, 200, 20), "FPS : " + fps.ToString("f2"));
		}
	}
}
