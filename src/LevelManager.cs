using UnityEngine;

public class LevelManager : MonoBehaviour {
    public bool enablebuttos;
    // Use this for initialization
    void Awake()
    {
        // Done in Awake so the value is 0 before any Start or Update reads it.
        PlayerPrefs.SetInt("PlayAnimation", 0);
    }

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
    }

    /// <summary>
    /// Alternates PlayAnimation between 3 and 4. The other scripts here test only 1 and 0, so
    /// neither value changes their state.
    /// </summary>
    public void PlayPauseButtons()
    {
        if (enablebuttos)
        {
            PlayerPrefs.SetInt("PlayAnimation",3);
            enablebuttos = false;
        }

        else if (!enablebuttos)
        {
            PlayerPrefs.SetInt("PlayAnimation", 4);
            enablebuttos = true;
        }
    }
}
