/*
 * Saves a full-screen PNG through Application.CaptureScreenshot each time captureScreenshot is
 * called. The counter is bumped before the coroutine starts, so the file name ends in the new
 * ImageID value.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System;

public class ScreenShot2 : MonoBehaviour {
    private string fileName;
    private string pathStart;
    string screenShotName = "21February" + DateTime.Now.ToString("yyyy-MM-dd-HHmmss");

	private void Start()
	{
        pathStart = "/mnt/sdcard/ExampleStudio";
        if(!Directory.Exists(pathStart))
        {
            Directory.CreateDirectory(pathStart);
        }
        if(PlayerPrefs.GetInt("ImageID")==0)
        {
            PlayerPrefs.SetInt("ImageID",0);
        }
	}
    public void captureScreenshot()
    {        
        PlayerPrefs.SetInt("ImageID",PlayerPrefs.GetInt("ImageID")+1);
        StartCoroutine(CaptureScreen());
    }
    public  IEnumerator CaptureScreen()
    {
        // Waiting for the end of the frame lets rendering finish before the screenshot is taken.
        yield return new WaitForEndOfFrame();
        // The timestamp and the counter give each capture its own file.
        Application.CaptureScreenshot("../../../../DCIM/" + screenShotName + PlayerPrefs.GetInt("ImageID") + ".png");
    }
}
