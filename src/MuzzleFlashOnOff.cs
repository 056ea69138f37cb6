using UnityEngine;

public class MuzzleFlashOnOff : MonoBehaviour {
    float time;
	// Use this for initialization
	void Start () 
	{
    }

	// Update is called once per frame
	void Update () 
	{
  
        time += Time.deltaTime;
        // Plays the particle system once every 0.2 s and stops it on the frames in between.
        if (time >= 0.2) {
            GetComponent<ParticleSystem>().Play();
            time = 0;
        }
        else
        {
            GetComponent<ParticleSystem>().Stop();
        }
       
    }
}
