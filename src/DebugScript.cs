/*
 * Shows the detection state on this object's Text: Start clears PlayAnimation to 0, then each
 * frame shows "Detected" for 1 and "Not Detected" for 0, leaving the text unchanged for any other
 * value.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugScript : MonoBehaviour {
    public bool Detection;
    Text DebugText;
	// Use this for initialization
	void Start () 
	{
        PlayerPrefs.SetInt("PlayAnimation", 0);
        DebugText = GetComponent<Text>();
        DebugText.text = "Not Detected";
    }

    // Update is called once per frame
    void Update () 
	{
        if (PlayerPrefs.GetInt("PlayAnimation") == 1)
        {
            DebugText.text = "Detected";
        }
        else if (PlayerPrefs.GetInt("PlayAnimation") == 0)
        {
            DebugText.text = "Not Detected";
        }
    }
}
