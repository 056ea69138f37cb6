using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

/// <summary>
/// Waits out a three-second splash, then loads the scene whose name is stored under the LevelName
/// preference.
/// </summary>
public class scene2 : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        StartCoroutine(LoadLevel());
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator LoadLevel()
    {
        yield return new WaitForSeconds(3.0f);
        SceneManager.LoadSceneAsync(PlayerPrefs.GetString("LevelName"));
    }
}
