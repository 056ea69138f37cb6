/*
 * Each frame, while PlayerPrefs EnableAnimation is 1, runs the clips animationC and animationH at
 * AnimationSpeed and sets StillAnimating. While it is 0, it freezes both at speed 0 and clears the
 * flag.
 */
using UnityEngine;

public class AnimationPlayV2Text : MonoBehaviour {
	
	public Animation anim;
	public bool StillAnimating;
    public float AnimationSpeed = 1f;
	// Use this for initialization
	void Start () {
		
	
	}
	
	// Update is called once per frame
	void Update () {

		if(PlayerPrefs.GetInt("EnableAnimation")==1)
		{
			anim["animationC"].speed = AnimationSpeed;
			anim["animationH"].speed = AnimationSpeed;
			StillAnimating = true;
		}
		else if(PlayerPrefs.GetInt("EnableAnimation")==0)
		{
			
			anim["animationC"].speed = 0;
			anim["animationH"].speed = 0;
			StillAnimating = false;
		}
	
	
	}
}
