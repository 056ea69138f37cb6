using UnityEngine;

public class FollowTarget : MonoBehaviour {

    public Transform Target;
    public float distance = 0.5f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
    void Update()
    {
        // Offsets down and left by distance while z stays matched. Example: target (2, 3, 5) with
        // distance 0.5 gives (1.5, 2.5, 5).
        transform.position = new Vector3(Target.transform.position.x - distance, Target.transform.position.y - distance, Target.transform.position.z);    
    }
}
