/*
 * Saves a PNG of the main camera's view, with the UI left out, into a fixed folder on external
 * storage each time Snapshot is called. Start creates the folder if it is missing. Snapshot bumps
 * the PlayerPrefs ImageID counter and starts CaptureScreen, which hides the Canvas, renders the
 * camera into an offscreen texture, reads the pixels back and writes the file.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System;

public class ScreenShot : MonoBehaviour {
    private Camera mainCamera;
    private RenderTexture renderTex;
    private Texture2D screenshot;
    private Texture2D LoadScreenshot;
    private string fileName;
    private string pathStart;
    int width = 480;
    int height = 854;
    /// <summary>
    /// Evaluated once when the component is created, so every capture from one instance shares this
    /// timestamp and differs only by the ImageID suffix.
    /// </summary>
    string screenShotName = "21February" + DateTime.Now.ToString("yyyy-MM-dd-HHmmss");

	private void Start()
	{
        pathStart = "/mnt/sdcard/21st_February";
        if(!Directory.Exists(pathStart))
        {
            Directory.CreateDirectory(pathStart);
        }
        if(PlayerPrefs.GetInt("ImageID")==0)
        {
            PlayerPrefs.SetInt("ImageID",0);
        }
	}
    public void Snapshot()
    {        
        PlayerPrefs.SetInt("ImageID",PlayerPrefs.GetInt("ImageID")+1);
        StartCoroutine(CaptureScreen());
    }
    public  IEnumerator CaptureScreen()
    {
        // The Canvas is turned off and the coroutine waits for the end of the frame before
        // rendering, so no UI is in the capture. It is turned back on after the file is written.
        yield return null;
        GameObject.Find("Canvas").GetComponent<Canvas>().enabled = false;
        yield return new WaitForEndOfFrame();
        mainCamera = Camera.main.GetComponent<Camera>();
        // height is passed as the width, so the texture and the capture are 854 wide by 480 tall.
        renderTex = new RenderTexture(height, width, 24);
        mainCamera.targetTexture = renderTex;
        RenderTexture.active = renderTex;
        mainCamera.Render();

        screenshot = new Texture2D(height,width,TextureFormat.RGB24,false);
        screenshot.ReadPixels(new Rect(0,0,height,width),0,0);
        screenshot.Apply();
        
        // The active texture and the camera target are restored before the offscreen texture is
        // destroyed.
        RenderTexture.active = null;

        mainCamera.targetTexture = null;
        Destroy(renderTex);
        
        File.WriteAllBytes(pathStart + "/" + screenShotName+PlayerPrefs.GetInt("ImageID")+".png", screenshot.EncodeToPNG());
        Destroy(screenshot);
         GameObject.Find("Canvas").GetComponent<Canvas>().enabled = true;

    }
}
