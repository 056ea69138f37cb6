/*
 * On start, sets the clip named animation to AnimationSpeed and plays it. Each frame after that
 * keeps its speed at AnimationSpeed while PlayerPrefs EnableAnimation is 1, or at 0 while the key
 * is 0.
 */
using UnityEngine;

namespace Velbenix {
public class AnimationPlayV2 : MonoBehaviour {
	
	public Animation anim;
	public bool StopAnimation;
    public float AnimationSpeed = 1f;
	// Use this for initialization
	void Start () {
		anim["animation"].speed = AnimationSpeed;
		GetComponent<Animation>().Play(
			"animation"
			);
	
	}
	
	// Update is called once per frame
	void Update () {

		if(PlayerPrefs.GetInt("EnableAnimation")==1)
		{
			anim["animation"].speed = AnimationSpeed;
		}
		else if(PlayerPrefs.GetInt("EnableAnimation")==0)
		{
			anim["animation"].speed = 0;
		}
	
	
	}
}

}
