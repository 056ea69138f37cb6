using UnityEngine;
using UnityEngine.SceneManagement;


public class Intro : MonoBehaviour {

    public GameObject StartButton;
    public GameObject LoadingButton;


	// Use this for initialization
	void Start () {
	
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Loads the scanner scene in the background and swaps the start button for the loading
    /// indicator meanwhile.
    /// </summary>
    public void StartScan()
    {
        SceneManager.LoadSceneAsync("main2");
        StartButton.SetActive(false);
        LoadingButton.SetActive(true);
    }
}
