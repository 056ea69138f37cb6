/*
 * Each frame, reads the "PlayAnimation" value from PlayerPrefs, drives the "taka" clip on this
 * object's Animation component, and shows or hides the play, pause, screenshot and scanning UI to
 * match; this class only reads the value.
 */
using UnityEngine;
using UnityEngine.UI;
using Vuforia;

public class animationPlay : MonoBehaviour {
	public GameObject Play;
	public GameObject Pause;
	public GameObject ScreenShot;
	public GameObject ScanningCanvas;
	// Use this for initialization
	void Start () {
			
	}
	
	// Update is called once per frame
	void Update () {
		// Value 1 starts the clip with playback UI, and 0 stops it and shows the scanning canvas.
		if (PlayerPrefs.GetInt("PlayAnimation") == 1) {
			GetComponent<Animation> ().Play ("taka");
			// A pause (4) left the component disabled; playing again needs it on.
			GetComponent<Animation> ().enabled = true;
			Play.SetActive (false);
			Pause.SetActive (true);
			ScreenShot.SetActive (true);
			ScanningCanvas.SetActive (false);
		} else if (PlayerPrefs.GetInt ("PlayAnimation") == 0) {
			GetComponent<Animation> ().Stop ("taka");
			Play.SetActive (false);
			Pause.SetActive (false);
			ScreenShot.SetActive (false);
			ScanningCanvas.SetActive (true);

		}
		if (PlayerPrefs.GetInt ("PlayAnimation") == 3) {
			// Value 3 resumes: if the clip is still playing it is only re-enabled, not restarted.
			if (!GetComponent<Animation> ().isPlaying) {
				GetComponent<Animation> ().Play ("taka");
			} else {
				GetComponent<Animation> ().enabled = true;


			}
			Play.SetActive (false);
			Pause.SetActive (true);
		} else if (PlayerPrefs.GetInt ("PlayAnimation") == 4) {
			// Value 4 pauses by disabling the component rather than stopping the clip.
			GetComponent<Animation> ().enabled = false;
			Play.SetActive (true);
			Pause.SetActive (false);
		}
	}
}
