/*
 * Runs a looping, time-driven sequence of four scenes while the PlayerPrefs key "PlayAnimation" is
 * 1, and puts every object back to its opening state when the key is 0. Each frame, Update adds
 * frame time to the time field unless holdTime is set. It then picks the active scene and props
 * from fixed windows of 0–15, 15–31, 31–53 and 53–70 seconds, after which time wraps to 0. It also
 * writes "EnableAnimation", which AutomaticPlay reads to run or freeze its clip, and
 * PlayPauseDecider toggles between held and running.
 */
using UnityEngine;
using System.Collections;

public class AnimationManager : MonoBehaviour {
    [Header("Outer Objects")]
    public GameObject ScanningBg;
    public GameObject ScreenshotButton;
    public GameObject PlayPauseHolder;
    public GameObject PlayButton;
    public GameObject PausesButton;
    /// <summary>
    /// Marks that the one-time button setup for the current detection has run; cleared when
    /// PlayAnimation goes back to 0.
    /// </summary>
    bool pausePlayFlag;

    [Header("Scenes")]
    public GameObject Scene1;
    public GameObject Scene2;
    public GameObject Scene3;
    public GameObject Scene4;
    public GameObject TextAnimation;
    bool Played21;
    bool Played22;

    /// <summary>
    /// Update indexes entries 0 to 4 directly, so the array needs at least five objects, and
    /// CharHide below needs the same.
    /// </summary>
    public GameObject[] spark;

    [Header("Get Rid Of")]
    public GameObject Women1Hide;
    public GameObject Women2Hide;
    public GameObject SohidMinar;
    public GameObject[] CharHide;
    public Transform FlowerPosition;
    public GameObject Flower;
    public bool FlowerFall;

    [Header("Animation Flag")]
    bool AniFlag;

    [Header("Timer")]
    public float time;
    /// <summary>
    /// True while time is held, so the next PlayPauseDecider call resumes; false means the next
    /// call holds.
    /// </summary>
    public bool isPlyingNow;
    /// <summary>
    /// While true, Update stops adding frame time, so the current window's scene stays on screen.
    /// </summary>
    public bool holdTime;

    [Header("Extra Stuffs")]
    public GameObject textImage;
    public GameObject ScheneHolderSound;

    AudioSource audio;
    public AudioClip V1;
    public AudioClip V2;
    bool V2Played;
    public AudioClip V3;
    bool V3Played;

    /// <summary>
    /// Makes the one-second step set EnableAnimation to 1 only once; it stays true across loops
    /// until PlayAnimation returns to 0.
    /// </summary>
    bool TimeMachine;

    void Start () 
	{
        audio = GetComponent<AudioSource>();
        // With isPlyingNow at its default false, this takes the hold branch: holdTime is set and
        // the Play button is shown until the first detection in Update releases it.
        PlayPauseDecider();
        // EnableAnimation ends at 0 whichever branch the call above took, so clips driven by it
        // start frozen.
        PlayerPrefs.SetInt("EnableAnimation", 0);
    }
	void Update () 
	{
        // Only 1 and 0 are handled; LevelManager writes 3 and 4, which match neither branch and
        // leave the current state alone.
        if (PlayerPrefs.GetInt("PlayAnimation") == 1)
        {
            ScanningBg.SetActive(false);
            ScreenshotButton.SetActive(true);
            PlayPauseHolder.SetActive(true);
            // The button swap and the release of the timer held by Start happen once per
            // detection, so later toggles from PlayPauseDecider are not overwritten every frame.
            // With isPlyingNow false, the first tap on the pause button holds.
            if (!pausePlayFlag)
            {
                PlayButton.SetActive(false);
                PausesButton.SetActive(true);
                holdTime = false;
                isPlyingNow = false;
                pausePlayFlag = true;
            }
            AniFlag = true;
            ScheneHolderSound.GetComponent<AudioSource>().enabled = true;
        }
        else if (PlayerPrefs.GetInt("PlayAnimation") == 0)
            {
            Scene1.SetActive(false);
            Scene2.SetActive(false);
            Scene3.SetActive(false);
            Scene4.SetActive(false);
            ScanningBg.SetActive(true);
            ScreenshotButton.SetActive(false);
            PlayPauseHolder.SetActive(false);
            AniFlag = false;
            ScheneHolderSound.GetComponent<AudioSource>().enabled = false;
            TimeMachine=false;
            // The next detection starts from 0, so what the scenes changed goes back to its opening
            // state too, as the 15 s, 26 s and 53 s marks do in a full loop.
            Played21 = false;
            Played22 = false;
            spark[0].SetActive(false);
            spark[1].SetActive(false);
            spark[2].SetActive(false);
            spark[3].SetActive(false);
            spark[4].SetActive(false);
            SohidMinar.SetActive(false);
            FlowerFall = false;
            CharHide[0].SetActive(true);
            CharHide[1].SetActive(true);
            CharHide[2].SetActive(true);
            CharHide[3].SetActive(true);
            CharHide[4].SetActive(true);
            pausePlayFlag = false;
        PlayerPrefs.SetInt("EnableAnimation", 0);
        }

        #region Animation
        if (AniFlag)
        {
            // When held, time is not advanced, but the window checks below still run each frame
            // with the frozen value.
            if (holdTime)
            {

            }
            else if (!holdTime)
            {
                time += Time.deltaTime;
            }

            print(time);
            // Example: at time 12.3, Scene1 shows and 21st_Text has already played, while
            // taka_hide waits for 14.
            if (time >= 0 && time < 15)
            {
                Women1Hide.SetActive(true);
                Women2Hide.SetActive(false);
                Scene1.SetActive(true);
                if (time >= 1)
                {
                    if (!TimeMachine)
                    {
                        PlayerPrefs.SetInt("EnableAnimation", 1);
                        TimeMachine = true;
                    }                    
                }
                if (time >= 10)
                {
                    // Played21 and Played22 make each text clip play once per loop. Both are
                    // cleared once time reaches 15, and when the marker is lost.
                    if (!Played21)
                    {
                        TextAnimation.GetComponent<Animation>().Play("21st_Text");
                        Played21 = true;
                    }
                }
                if (time >= 14)
                {
                    if (!Played22)
                    {
                        TextAnimation.GetComponent<Animation>().Play("taka_hide");
                        Played22 = true;
                    }
                }
            }
            else  if (time >= 15 && time < 31)
            {
                Played21 = false;
                Played22 = false;

                Scene1.SetActive(false);
                Scene2.SetActive(true);

                if (time >= 22)
                {
                    spark[0].SetActive(true);
                    spark[3].SetActive(true);
                }
                if (time >= 23)
                {
                    spark[2].SetActive(true);
                    spark[1].SetActive(true);
                }
                if (time >= 24)
                {
                    spark[4].SetActive(true);
                }
                // Because the earlier checks also pass from 26 on, this block must come after them
                // so that the off state is the one left for the frame.
                if (time >= 26)
                {
                    spark[0].SetActive(false);
                    spark[1].SetActive(false);
                    spark[2].SetActive(false);
                    spark[3].SetActive(false);
                    spark[4].SetActive(false);                    
                }
            }
            else if (time >= 31 && time < 53)
            {
                V2Played = false;
                V3Played=false;
                Scene2.SetActive(false);
                Scene3.SetActive(true);
                if (time >= 43)
                {
                    Women1Hide.SetActive(false);
                    Women2Hide.SetActive(true);
                    // FlowerFall limits the Flower to a single instance per loop. It is reset in
                    // the 53 to 70 range and when the marker is lost.
                    if (!FlowerFall)
                    {
                        // The clone is placed at FlowerPosition's position and rotation; this
                        // class keeps no reference to it.
                        Instantiate(Flower, FlowerPosition.transform.position, FlowerPosition.transform.rotation);
                        FlowerFall = true;
                    }
                }
                if (time >= 50)
                {
                    // From 50 s the monument is shown and the five characters are hidden; the 53
                    // to 70 branch reverses both.
                    SohidMinar.SetActive(true);
                    CharHide[0].SetActive(false);
                    CharHide[1].SetActive(false);
                    CharHide[2].SetActive(false);
                    CharHide[3].SetActive(false);
                    CharHide[4].SetActive(false);
                }

                }

            else if (time >= 53 && time < 70)
            {
                // Clearing FlowerFall here lets the next loop spawn a new Flower after 43 s.
                SohidMinar.SetActive(false);
                FlowerFall = false;
                CharHide[0].SetActive(true);
                CharHide[1].SetActive(true);
                CharHide[2].SetActive(true);
                CharHide[3].SetActive(true);
                CharHide[4].SetActive(true);

                Scene3.SetActive(false);
                Scene4.SetActive(true);
            }
            else if (time > 70)
            {
                Scene4.SetActive(false);
                time = 0;
            }
        }
        else if (!AniFlag)
        {
            Scene1.SetActive(false);
            Scene2.SetActive(false);
            Scene3.SetActive(false);
            time = 0;
        }
        #endregion
    }
    
    /// <summary>
    /// Steps through the first three scenes with waits that add up to Update's windows: 15 s, then
    /// 16 s (to 31), 12 s (to 43, the women swap) and 10 s (to 53), and ends by setting AniFlag.
    /// </summary>
    IEnumerator PlayAnimationSerially()
    {
        Women1Hide.SetActive(true);
        Women2Hide.SetActive(false);
        Scene1.SetActive(true);
        yield return new WaitForSeconds(15);
        Scene1.SetActive(false);
        Scene2.SetActive(true);
        yield return new WaitForSeconds(16);
        Scene2.SetActive(false);
        Scene3.SetActive(true);
        yield return new WaitForSeconds(12);
        Women1Hide.SetActive(false);
        Women2Hide.SetActive(true);
        yield return new WaitForSeconds(10);
        Scene3.SetActive(false);
        AniFlag = true;
    }

    /// <summary>
    /// Each call flips the state: resuming clears holdTime and sets EnableAnimation to 1 with Pause
    /// showing, while holding does the reverse with Play showing.
    /// </summary>
    public void PlayPauseDecider()
    {
        if (isPlyingNow)
        {
            PlayerPrefs.SetInt("EnableAnimation", 1);
            holdTime = false;
            PlayButton.SetActive(false);
            PausesButton.SetActive(true);
            isPlyingNow = false;
        }
        else if(!isPlyingNow)
        {
            PlayerPrefs.SetInt("EnableAnimation", 0);
            holdTime = true;
            PlayButton.SetActive(true);
            PausesButton.SetActive(false);
            isPlyingNow = true;
        }
    }
}
