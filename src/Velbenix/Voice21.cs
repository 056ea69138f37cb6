/*
 * Runs a second clock that, at fixed seconds, holds and releases the AnimationManagerV2 on the
 * same GameObject by setting its holdTime, writing PlayerPrefs EnableAnimation and hiding or
 * showing its play/pause controls. The clock stops while holdVoiceTime is set. AnimationManagerV2
 * sets that flag on pause and clears it on resume and when playback starts. It also calls
 * ResetAllVoiceFlags when it resets, so both clocks restart together. Across one cycle the
 * animation clock is held for 8 + 2 + 8 + 16 = 34 s while this clock keeps running.
 */
using UnityEngine;

namespace Velbenix{
	public class Voice21 : MonoBehaviour {

	/// <summary>
	/// When true, the clock and every time mark are skipped for the frame.
	/// </summary>
	public bool holdVoiceTime;

	public bool  enabler1;
	public bool  enabler2;
	public bool  enabler3;
	public bool  enabler4;
	public bool  enabler5;
	public bool  enabler6;
	public bool  enabler7;
	public bool  enabler8;
	


	/// <summary>
	/// Seconds since the last reset; it wraps to 0 just past 137 s.
	/// </summary>
	public float time;
	

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		if(holdVoiceTime)
		{
			
		}
		else if(!holdVoiceTime)
		{
				
		time+=Time.deltaTime;
		
			// Before 2 s no mark runs.
			if(time >=2)
			{

				// Controls are hidden from 13 to 25 s; from 24 s the Show call later in the same
				// frame wins.
				if(time >= 13 && time <25)
					GetComponent<AnimationManagerV2>().PlayPauseHide();

				if(time >=16 && time <137)
				{
					// Each of these assignments leaves its flag false, so every mark already
					// passed runs again on each frame, in order, and the latest one reached
					// decides the state. For example, at 50 s the 16, 24 and 49 marks all run and
					// 49 wins: holdTime is true, clips are frozen and the controls are hidden
					// until 51 s.
					if(time >= 16 && enabler1 == false) 
                    {
                        PlayerPrefs.SetInt("EnableAnimation", 0);
						GetComponent<AnimationManagerV2> ().holdTime = true;
						enabler1 = false;				 

					}  

					// The resulting holds run from 16 to 24, 49 to 51, 74 to 82 and 110 to 126 s,
					// with release in between.
					if(time >= 24 && enabler2 == false) 
                    {
                        PlayerPrefs.SetInt("EnableAnimation", 1);
                        GetComponent<AnimationManagerV2> ().holdTime = false;
                        GetComponent<AnimationManagerV2>().PlayPauseShow();
						enabler2 = false;				 
					}  


					if(time >= 49 && enabler3 == false) 
                    {
                        PlayerPrefs.SetInt("EnableAnimation", 0);
                        GetComponent<AnimationManagerV2> ().holdTime             =   true;
                        GetComponent<AnimationManagerV2> ().PlayPauseHide();
						enabler3                                                =   false;				 
					}  

					if(time >= 51 && enabler4 == false) 
                    {
                        PlayerPrefs.SetInt("EnableAnimation", 1);
                        GetComponent<AnimationManagerV2> ().holdTime             =   false;
                        GetComponent<AnimationManagerV2>().PlayPauseShow();
						enabler4                                                =   false;				 
					}  

					if(time >= 74 && enabler5 == false) 
                    {
                        PlayerPrefs.SetInt("EnableAnimation", 0);
                        GetComponent<AnimationManagerV2> ().holdTime             =   true;
                        GetComponent<AnimationManagerV2>().PlayPauseHide();
						enabler5                                                =   false;				 
					}  

					if(time >= 82 && enabler6 == false) 
                    {
                        PlayerPrefs.SetInt("EnableAnimation", 1);
                        GetComponent<AnimationManagerV2> ().holdTime             =   false;
                        GetComponent<AnimationManagerV2>().PlayPauseShow();
						enabler6                                                =   false;				 
					}  

					if(time >= 110 && enabler7 == false) 
                    {
                        PlayerPrefs.SetInt("EnableAnimation", 0);
                        GetComponent<AnimationManagerV2> ().holdTime             =   true;
                        GetComponent<AnimationManagerV2>().PlayPauseHide();
						enabler7                                                =   false;				 
					}  

					if(time >= 126 && enabler8 == false) 
                    {
                        PlayerPrefs.SetInt("EnableAnimation", 1);
                        GetComponent<AnimationManagerV2> ().holdTime             =   false;
                        GetComponent<AnimationManagerV2>().PlayPauseShow();
						enabler8                                                =   false;				 
					}  
				}
				else if(time > 137)
				 {
					// Past 137 s the flags are cleared and the clock returns to 0, so the schedule
					// starts over.
					enabler1 = false;
					enabler2 = false;
					enabler3 = false;
					enabler4 = false;
					enabler5 = false;
					enabler6 = false;
					time = 0;
				 }
			}	

		}

		// Logs on every frame, including frames where the clock is held.
		print("Voice Sound : "+ time);
		
	}

    /// <summary>
    /// Called from AnimationManagerV2's reset. It zeroes the clock and clears enabler1 to enabler6
    /// so the schedule restarts from 0 s.
    /// </summary>
    public void ResetAllVoiceFlags()
    {
        enabler1 = false;
        enabler2 = false;
        enabler3 = false;
        enabler4 = false;
        enabler5 = false;
        enabler6 = false;
        time = 0;
    }
}

}
