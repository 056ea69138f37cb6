/*
 * Plays one clip named "animation" and sets its speed each frame from EnableAnimation: 1 runs it
 * at AnimationSpeed, 0 freezes it at speed 0, and any other value leaves the speed as it was.
 */
using UnityEngine;

public class AutomaticPlay : MonoBehaviour {
public Animation anim;
    public float AnimationSpeed = 1;

	void Start () 
	{
        anim["animation"].speed = AnimationSpeed;
        GetComponent<Animation>().Play("animation");
    }

	void Update () {
            
            if (PlayerPrefs.GetInt("EnableAnimation") == 1) {
            anim["animation"].speed = AnimationSpeed;
            }

        else if (PlayerPrefs.GetInt("EnableAnimation") == 0)
                {
                   anim["animation"].speed = 0;
            }
    }
}
