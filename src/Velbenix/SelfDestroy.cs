using UnityEngine;

namespace Velbenix {
public class SelfDestroy : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// Removes the object half a second after it appears, so repeated spawns do not accumulate.
		Destroy(gameObject,0.5f);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}

}
