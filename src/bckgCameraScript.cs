/*
 * Stretches the attached GUITexture's pixel inset over the whole screen once, when Start runs.
 */
using UnityEngine;

public class bckgCameraScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
		// Zero offset plus current screen size in pixels makes the texture fill the view.
		transform.GetComponent<GUITexture>().pixelInset = new Rect (0, 0, Screen.width,Screen.height);
	}
}
