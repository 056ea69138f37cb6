/*
 * Drives a looping presentation of four timed scene objects while PlayerPrefs PlayAnimation is 1,
 * and resets it to its start whenever that key is 0. Update advances time by frame deltas unless
 * holdTime is set. A chain of time windows then activates scenes, starts clips, spawns sparks,
 * fades materials and moves props. HideAllScene restores what Start cached and resets the Voice21
 * component on the same GameObject. Voice21 in turn sets holdTime and shows or hides the
 * play/pause controls at its own time marks. Clip speed elsewhere follows PlayerPrefs
 * EnableAnimation, which both classes write.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


namespace Velbenix {
public class AnimationManagerV2 : MonoBehaviour {

	
		[Header("➨ Focusing Image")]
		public GameObject ScanningBg;

		[Space(10)]
		[Header("➨ Canvas Elements")]
    public GameObject screenShotButton;
    public GameObject pausePlayHolder;
		public GameObject playButton;
		public GameObject pauseButton;
		public GameObject backButton;
		/// <summary>
		/// True while paused; it picks which branch the next playPauseButton call takes.
		/// </summary>
		public bool pauseFlag;


		[Space(10)]
		[Header("➨ Scene Management")]
		public GameObject[] scene;
		public bool scene1Flag;
		public bool scene2Flag;
		public bool scene3Flag;
		public bool scene4Flag;
		public bool scene5Flag;

		/// <summary>
		/// Set on each frame that PlayAnimation is 0. The end of Update consumes it with one
		/// HideAllScene call and then clears it.
		/// </summary>
		public bool SceneHider;

		public bool CallOnce;


	/// <summary>
	/// Presentation clock in seconds. It stands still while holdTime is true and returns to 0 in
	/// HideAllScene and at the end of each loop.
	/// </summary>
	public float time;
	public bool AniFlag;
	/// <summary>
	/// Written by playPauseButton and by Voice21's time marks.
	/// </summary>
	public bool holdTime;
	public bool conditionFlag;

	[Space(5)]
	[Header("➨ Custom Animation Area")]

	[Space(10)]
	[Header("★ Scene 1")]

	// Scene 1 Variable
	public GameObject _21TextAnimation;
	public bool played_21TextAnimation;
	public bool played_21TextAnimation2;
	public Transform TextCurPos;
	public Transform TextOriginalPos;
	public GameObject duiTakaNote;


	[Space(10)]
	[Header("★ Scene 2")]
	// Scene 2 Variable
	public Transform[]     bulletPos;
	public GameObject bulletSpark;
	public bool bullet_1_effect;
	public bool bullet_2_effect;
	public GameObject Car;


	[Space(10)]
	[Header("★ Scene 3")]
	// Scene 3 Variable 

	public GameObject roadText;
	public GameObject brickText;
	public bool fadingOut;
	public Color orginalRoadColor;

	public GameObject man1;
	public GameObject man2;
	public GameObject man3;
	public GameObject man4;
	public GameObject women1;
	public GameObject women2;

	public bool CharFade;

	public GameObject sohidMinarWhite;


    public Color Man_1_OriginalColor;
	public Color Man_2_OriginalColor;
	public Color Man_3_OriginalColor;
	public Color Man_4_OriginalColor;
	public Color Women_2_OriginalColor;



	[Header("★ Scene 4")]
	// Scene 4 Variable
	[Space(10)]
	public GameObject RoadTextS4;
	public Color RoadTextS4Color;
	public bool fadingIn;
	public GameObject lastTree;
	public GameObject DLight;
	public float DLightValue;
	public Transform BrickScale;
	public bool brickFlag;
	public Transform BrickRootPosition;
	public Transform BrickFakePosition;

	[Space(10)]
	
	
	[Space(10)]
	[Header("★ Private variables")]
	public bool TimeMachine;
	public bool TimeDecider;

	public GameObject ParticleManager;
	public bool soundEnabled;

	public GameObject ExtraSound;

	public bool FirstAnimationPLay;

	public bool playAnimationFrame;

	public GameObject FirstRoad;
	public GameObject ModifiedNote;

	public GameObject ModifiedMinar;

	[Space(10)]
	bool script;




	void Start () {



		// Start caches the starting colours and the light intensity so that HideAllScene and the
		// 65 s window can undo fades and recolouring. Each of these objects needs a Renderer, and
		// DLight needs a Light.
		orginalRoadColor                = roadText.GetComponent<Renderer>().material.color;
		RoadTextS4Color                 = RoadTextS4.GetComponent<Renderer>().material.color;
		Man_1_OriginalColor             = man1.GetComponent<Renderer>().material.color;
		Man_2_OriginalColor             = man2.GetComponent<Renderer>().material.color;
		Man_3_OriginalColor             = man3.GetComponent<Renderer>().material.color;
		Man_4_OriginalColor             = man4.GetComponent<Renderer>().material.color;
		Women_2_OriginalColor           = women2.GetComponent<Renderer>().material.color;
		DLightValue                     = DLight.GetComponent<Light>().intensity;
		// Clips start frozen and are released only at the 2 s mark.
		PlayerPrefs.SetInt("EnableAnimation", 0);
	}

	void Update() {


				

		// A PlayAnimation value other than 0 or 1 leaves every flag as it was.
		if(PlayerPrefs.GetInt("PlayAnimation")==1)
		{
			ScanningBg.SetActive(false);
			screenShotButton.SetActive(true);
			AniFlag                         =   true;

			// soundEnabled lets the Voice21 hold be released only once per run. HideAllScene
			// clears it, so the next run releases it again.
			if(!soundEnabled)
			{
				GetComponent<Voice21>().holdVoiceTime = false;
				soundEnabled=true;
			}
			

		}
		else if(PlayerPrefs.GetInt("PlayAnimation")==0)
		{
			ScanningBg.SetActive(true);
			screenShotButton.SetActive(false);
			SceneHider                      =   true;
			AniFlag                         =   false;
			conditionFlag                   =   false;

		}


		
		// conditionFlag is only ever cleared here; while it is true, the whole timeline block is
		// skipped.
		if(!conditionFlag)
		{

		if(AniFlag)
		{
			if(holdTime)
		{

		}
		else if(!holdTime)
		{

			
			time+=Time.deltaTime;
		}
		


		print(time);



		//Scene 1 Condition

				if(time >=0  && time <19)
				{
					// This check sits outside the chain below, so scene 0 is re-activated on every
					// frame before 19 s.
					scene[0].SetActive(true);
				}

				if(time >= 2&& time<19)
				{
					scene5Flag = false;
					// FirstAnimationPLay starts animation1 and releases the clip speed once per
					// pass; playPauseButton also reads it on resume.
					if(!FirstAnimationPLay)
					{
						PlayerPrefs.SetInt("EnableAnimation",1);
						scene[0].GetComponent<Animation>().Play(
								"animation1"
						        );
						FirstAnimationPLay  = true;

					}
					
					ExtraSound.GetComponent<AudioSource>().enabled = true; 
					// The text object appears at 14 s and plays animationC, then plays animationH
					// at 18 s. Both played flags are cleared when the 19 s window begins.
					if(time >= 14 && played_21TextAnimation == false)
					{
						
						_21TextAnimation.SetActive(true);
						    _21TextAnimation.GetComponent<Animation>().Play(
						        "animationC"
						        );
						played_21TextAnimation = true;

					}

					if(time >= 18 && played_21TextAnimation2 == false)
					{
						
						_21TextAnimation.GetComponent<Animation>().Play(
						        "animationH"
						        );
						played_21TextAnimation2 = true;

					}


				}
				else if(time >= 19 && time < 42)
				{

					_21TextAnimation.SetActive(false);
					played_21TextAnimation = false;
					played_21TextAnimation2 = false;
					scene[0].SetActive(false);
					scene[1].SetActive(true);

					// Two sparks spawn at 33 s, at bulletPos 0 and 4, and two more at 34 s, at 2
					// and 3. The flags limit each pair to once per pass and are cleared when the
					// 42 s window starts.
					if(time >= 33 && bullet_1_effect == false)
					{
						Instantiate(bulletSpark, bulletPos[0].transform.position, bulletPos[0].transform.rotation);
						Instantiate(bulletSpark, bulletPos[4].transform.position, bulletPos[0].transform.rotation);


						bullet_1_effect = true;
					}

					if(time >= 34 && bullet_2_effect == false)
					{
						Instantiate(bulletSpark, bulletPos[2].transform.position, bulletPos[0].transform.rotation);
						Instantiate(bulletSpark, bulletPos[3].transform.position, bulletPos[0].transform.rotation);


						bullet_2_effect = true;
					}
					// Both car checks run on every frame; from 39 s on the later SetActive(false)
					// wins, so the car shows only from 24 to 39 s.
					if(time >= 24)
					{
						Car.SetActive(true);
					}
					if(time>=39)
					{
						Car.SetActive(false);
					}

				}
				else if(time >= 42 && time <65)
				{
					scene[1].SetActive(false);
					scene[2].SetActive(true);

					bullet_1_effect     =                   false;
					bullet_2_effect     =                   false;
					Car.SetActive(false);


					// The road text fades out once at 45 s. fadingOut also tells the 65 s window
					// to restore the cached colour.
					if(time >=45 && fadingOut == false)
					{
						roadText.GetComponent<FadeMaterials>().FadeOut();
						fadingOut        = true;
					}

					// women1 is swapped for women2 from 56 to 58 s. From 58 s all the characters
					// are hidden, and the modified minar appears just after.
					if(time >= 56 && time <58)
					{
						women1.SetActive(false);
						women2.SetActive(true);
					}

					if(time>=58)
					{	
						man1.SetActive(false);
						man2.SetActive(false);
						man3.SetActive(false);
						man4.SetActive(false);
						women2.SetActive(false);
					}

					if(time > 58)
					{
						ModifiedMinar.SetActive(true);
					}

					if(time>=59)
					{
						
						RoadTextS4.GetComponent<Renderer>().material.color = new Color(1,1,1,0);

					}
				}



				else if(time >= 65 && time <100)
				{
					scene[2].SetActive(false);
					scene[3].SetActive(true);

					// Puts back the road colour that the 45 s fade changed, once per pass.
					if(fadingOut == true)
					{
						roadText.GetComponent<Renderer>().material.color = orginalRoadColor;
						fadingOut = false;
					}

					// The scene 4 road text, clear since 59 s, takes back its cached colour and fades
					// in once. HideAllScene clears fadingIn.
					if(fadingIn == false)
					{
						RoadTextS4.GetComponent<Renderer>().material.color = RoadTextS4Color;
						RoadTextS4.GetComponent<FadeMaterials>().FadeIn();
						fadingIn = true;
					}

					// On each frame of this window, the characters are re-shown and their cached
					// colours reapplied, undoing the 56–58 s changes.
					women1.SetActive(true);
					women2.SetActive(false);

					man1.SetActive(true);
					man2.SetActive(true);
					man3.SetActive(true);
					man4.SetActive(true);

					ModifiedMinar.SetActive(false);

					man1.GetComponent<Renderer>().material.color   =  Man_1_OriginalColor;
					man2.GetComponent<Renderer>().material.color   =  Man_2_OriginalColor;
					man3.GetComponent<Renderer>().material.color   =  Man_3_OriginalColor;
					man4.GetComponent<Renderer>().material.color   =  Man_4_OriginalColor;
					women2.GetComponent<Renderer>().material.color =  Women_2_OriginalColor;

					CharFade                                      =  false;


					// The last tree disappears from 92.8 s until HideAllScene shows it again.
					if(time >= 92.8)
					{
						lastTree.SetActive(false);
					}

					if(time >= 98)
					{
						
						// The scale drops by 2 per second, so from 1 it reaches zero in about 0.5
						// s, near 98.5 s. The check comes before the subtraction, so the last step
						// can leave x slightly below zero.
						if(BrickScale.transform.localScale.x >= 0)
						{
							BrickScale.transform.localScale                       -=  new Vector3(1,1,1) * Time.deltaTime * 2; 
						}

						// With t equal to deltaTime × 2, at 60 fps each frame closes about 3% of
						// the remaining gap to BrickFakePosition.
						BrickScale.transform.position                             =   Vector3.Lerp(BrickScale.transform.position,BrickFakePosition.transform.position,Time.deltaTime * 2);

					}


				}
				else if(time >= 99 && scene5Flag == false)
				{
					// The 65–100 window is checked first, so this loop-end branch first matches at
					// 100 s, not 99. It resets everything, restarts both clocks at 0 and leaves
					// animation1 frozen until the next 2 s mark.
					HideAllScene();
					ExtraSound.GetComponent<AudioSource>().enabled            =   false;
					scene5Flag                                                =   true;
					time                                                      =   0;
					scene[0].SetActive(true);
						scene[0].GetComponent<Animation>().Play(
								"animation1"
						        );
						PlayerPrefs.SetInt("EnableAnimation",0);

				}
				
		







		}
		else if(!AniFlag)
		{

			// While AniFlag is false, the reset runs every frame, pinning this clock and the
			// Voice21 clock at zero.
			HideAllScene();
		}
		}
		
		
	// Runs after the timeline block, so a frame with PlayAnimation 0 ends fully reset even when
	// conditionFlag skipped the block.
	if(SceneHider == true)
		{
			HideAllScene();
			SceneHider = false;
		}
	}
    
	/// <summary>
	/// Returns every prop, colour, flag, clock and control to its start state. It is called on each
	/// frame that playback is off, once more through SceneHider, and at the end of each loop.
	/// </summary>
	void HideAllScene()
	{

						_21TextAnimation.SetActive(false);
						played_21TextAnimation      = false;
						played_21TextAnimation2     = false;
						// The text anchor goes back to its cached start position.
						TextCurPos.transform.position        =       TextOriginalPos.transform.position;


						bullet_1_effect     =                   false;
						bullet_2_effect     =                   false;
						Car.SetActive(false);

						
						

						roadText.GetComponent<Renderer>().material.color = orginalRoadColor;
						fadingOut        = false;
						women1.SetActive(true);
						women2.SetActive(false);

						man1.SetActive(true);
						man2.SetActive(true);
						man3.SetActive(true);
						man4.SetActive(true);

						ModifiedMinar.SetActive(false);

						man1.GetComponent<Renderer>().material.color   =  Man_1_OriginalColor;
						man2.GetComponent<Renderer>().material.color   =  Man_2_OriginalColor;
						man3.GetComponent<Renderer>().material.color   =  Man_3_OriginalColor;
						man4.GetComponent<Renderer>().material.color   =  Man_4_OriginalColor;
						women2.GetComponent<Renderer>().material.color =  Women_2_OriginalColor;

						CharFade                                      =  false;

						
							// The scene 4 road text is left transparent, and clearing fadingIn
							// lets the 65 s window fade it in again.
							RoadTextS4.GetComponent<Renderer>().material.color = new Color(1,1,1,0);

						fadingIn                                      =   false;
						lastTree.SetActive(true);
						BrickScale.transform.localScale                           =   new Vector3(1,1,1);
						BrickScale.transform.position                             =   BrickRootPosition.transform.position;
						DLight.GetComponent<Light>().intensity                    =   DLightValue;
						


						TimeMachine                 =   false;
						holdTime                    =   false;
						time                        =   0;

						FirstAnimationPLay          =   false;
						// scene 0 is activated long enough to call Play on animation1, with clip
						// speed frozen through EnableAnimation, and is then hidden along with the
						// other scenes.
						scene[0].SetActive(true);
						scene[0].GetComponent<Animation>().Play(
								"animation1"
						        );

						PlayerPrefs.SetInt("EnableAnimation",0);

						scene[0].SetActive(false);
						scene[1].SetActive(false);
						scene[2].SetActive(false);
						scene[3].SetActive(false);


						scene5Flag    				= false;


						// Controls return to the playing state, showing the pause button, to match
						// pauseFlag false.
						playButton.SetActive(false);
						pauseButton.SetActive(true);
						pauseFlag                   =   false;

						soundEnabled                =   false;

						// Zeroes the Voice21 clock so its time marks line up with this restarted
						// clock.
						GetComponent<Voice21>().ResetAllVoiceFlags();

						ExtraSound.GetComponent<AudioSource>().enabled            =   false;

	}

	/// <summary>
	/// Toggles pause. Pausing freezes this clock, the Voice21 clock, the clip speeds and
	/// ExtraSound, and swaps which button is shown; resuming undoes each of these.
	/// </summary>
	public void playPauseButton()
	{
		if(pauseFlag == false)
		{
			holdTime = true;

			PlayerPrefs.SetInt("EnableAnimation",0);
			GetComponent<Voice21>().holdVoiceTime = true;
			ExtraSound.GetComponent<AudioSource>().Pause();

			playButton.SetActive(true);
			pauseButton.SetActive(false);

			pauseFlag                   =   true;
		}
		else if(pauseFlag == true)
		{
			holdTime = false;

			GetComponent<Voice21>().holdVoiceTime = false;
			// Before the 2 s mark the clips stay frozen; FirstAnimationPLay is set there.
			PlayerPrefs.SetInt("EnableAnimation",FirstAnimationPLay ? 1 : 0);
			ExtraSound.GetComponent<AudioSource>().UnPause();
			pauseFlag                   =   false;
			playButton.SetActive(false);
			pauseButton.SetActive(true);
		}
	}    




	/// <summary>
	/// Leaves for the Intro scene asynchronously.
	/// </summary>
	public void backButtonFunc()
	{
	SceneManager.LoadSceneAsync("Intro");
	}
	
	/// <summary>
	/// These two methods show and hide the play/pause controls; Voice21 calls them at its time
	/// marks.
	/// </summary>
	public void PlayPauseShow()
	{
		pausePlayHolder.SetActive(true);
	}   

	public void PlayPauseHide()
	{
		pausePlayHolder.SetActive(false);
	}

	}
}
