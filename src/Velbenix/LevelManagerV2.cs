using UnityEngine;

namespace Velbenix {
public class LevelManagerV2 : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Escape is the Android back key. GetKey is true on every held frame, and Quit has no
		// effect in the editor.
		if( Input.GetKey(KeyCode.Escape)){
			// Exit the application
			Application.Quit();
		}
	}
}

}
