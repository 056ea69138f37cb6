/*
 * Cycles three scenes, five seconds each, in a loop after PlayAnimation becomes 1. A detection
 * sets AniFlag once, and Update then hides all scenes and starts the PlayAnimationSerially
 * coroutine. The coroutine's last step sets AniFlag again, so the next frame restarts the cycle.
 * When PlayAnimation is 0, the coroutine is stopped and all scenes are hidden.
 */
using UnityEngine;
using System.Collections;

public class LevelManagerRefined : MonoBehaviour {
    public GameObject Scene1;
    public GameObject Scene2;
    public GameObject Scene3;
    bool AniFlag;
    bool Detected;

    // Use this for initialization
    void Start () {
    }
	
	// Update is called once per frame
	void Update () 
	{
        // Detected lets the cycle start once per detection; its own end restarts it after that.
        if(PlayerPrefs.GetInt("PlayAnimation") == 1 && !Detected)
        {
            AniFlag = true;
            Detected = true;
        }
        if(PlayerPrefs.GetInt("PlayAnimation") == 0)
        {
            Detected = false;
            // Stopping by name works because the coroutine was started with the same string name.
            StopCoroutine("PlayAnimationSerially");
            Scene1.SetActive(false);
            Scene2.SetActive(false);
            Scene3.SetActive(false);
        }
        if (AniFlag)
        {
            Scene1.SetActive(false);
            Scene2.SetActive(false);
            Scene3.SetActive(false);
            StartCoroutine("PlayAnimationSerially");
            AniFlag = false;
        }
	}

    IEnumerator PlayAnimationSerially()
    {
        Scene1.SetActive(true);
        yield return new WaitForSeconds(5);
        Scene1.SetActive(false);
        Scene2.SetActive(true);
        yield return new WaitForSeconds(5);
        Scene2.SetActive(false);
        Scene3.SetActive(true);
        yield return new WaitForSeconds(5);
        Scene3.SetActive(false);
        AniFlag = true;
    }
}
