/*
 * Each frame, sets the clips animation1 and animation2 to AnimationSpeed while PlayerPrefs
 * EnableAnimation is 1, and to speed 0 while it is 0. Any other value changes nothing.
 */
using UnityEngine;

public class AnimationPlayV2SP : MonoBehaviour {
	
	public Animation anim;
	public bool StopAnimation;
    public float AnimationSpeed = 1f;
	// Use this for initialization
	void Start () {
		
	
	}
	
	// Update is called once per frame
	void Update () {

		if(PlayerPrefs.GetInt("EnableAnimation")==1)
		{

			anim["animation1"].speed = AnimationSpeed;
			anim["animation2"].speed = AnimationSpeed;
		}
		else if(PlayerPrefs.GetInt("EnableAnimation")==0)
		{
			anim["animation1"].speed = 0;
			anim["animation2"].speed = 0;
			
		}
	
	
	}
}
