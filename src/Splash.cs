/*
 * After two seconds, a coroutine started on Start loads the Intro scene asynchronously.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class Splash : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
        StartCoroutine("LoadIntroPage");
    }

    IEnumerator LoadIntroPage()
    {
        yield return new WaitForSeconds(2.0f);
        SceneManager.LoadSceneAsync("Intro");
    }
}
