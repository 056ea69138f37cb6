/*
 * Takes a screenshot on request and moves the saved PNG from the app's persistent data folder into
 * a fixed folder on external storage. captureScreenshot bumps the ImageID counter in PlayerPrefs
 * and calls CaptureScreen2. CaptureScreen2 hides two canvases, writes a file named from ImageID
 * and today's date, sets Shot_Taken, and restores the canvases two seconds later. Update polls
 * each frame until that file exists, then moves it and clears the flag.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class Capture : MonoBehaviour
{
    private int Screen_Shot_Count;
    private bool Shot_Taken;
    private string Screen_Shot_File_Name;
    private string fileName;
    private string pathStart;
    public GameObject screeshotmsg;
    public GameObject HideCanvasElements;
    public GameObject HideBackButtonCanvas;


    void Start()
    {
        pathStart = "/mnt/sdcard/1952/";
        
        // The folder is created up front so the File.Move in Update has a destination.
        if (!Directory.Exists(pathStart))
        {
            Directory.CreateDirectory(pathStart);
         }

        if (PlayerPrefs.GetInt("ImageID") == 0)
        {
            PlayerPrefs.SetInt("ImageID", 0);

        }

    }

    void Update()
    {
        if (Shot_Taken)
        {
            // The capture is written asynchronously, so this path is checked every frame instead
            // of moving the file right after the capture call.
            string pathOld = Path.Combine(Application.persistentDataPath, Screen_Shot_File_Name);

            string pathNew = pathStart + Screen_Shot_File_Name;

            if (File.Exists(pathOld))
            {
                File.Move(pathOld, pathNew);
                Shot_Taken = false;
            }
        }
    }

    public void captureScreenshot()
    {
    PlayerPrefs.SetInt("ImageID", PlayerPrefs.GetInt("ImageID") + 1);

    CaptureScreen2();


    }

    public IEnumerator CaptureScreen()
    {
        HideCanvasElements.SetActive(false);
        HideBackButtonCanvas.SetActive(false);
        yield return new WaitForEndOfFrame();
        // ImageID 3 gives a name starting "Screenshot__3__", then the date and ".png", so shots on
        // the same day differ by their ID.
        Screen_Shot_File_Name = "Screenshot__"+ PlayerPrefs.GetInt("ImageID") + System.DateTime.Now.ToString("__yyyy-MM-dd") + ".png";
        Application.CaptureScreenshot(Screen_Shot_File_Name);

        Shot_Taken = true;
    }

    public void CaptureScreen2()
    {
        HideCanvasElements.SetActive(false);
        HideBackButtonCanvas.SetActive(false);
        Screen_Shot_File_Name = "Screenshot__" + PlayerPrefs.GetInt("ImageID") + System.DateTime.Now.ToString("__yyyy-MM-dd") + ".png";
        Application.CaptureScreenshot(Screen_Shot_File_Name);

        Shot_Taken = true;

        StartCoroutine("ShowShootButtonAgain");
    }

    IEnumerator ShowShootButtonAgain()
    {
        yield return new WaitForSeconds(2);
        HideCanvasElements.SetActive(true);
        HideBackButtonCanvas.SetActive(true);

 

}
    IEnumerator showMSG()
    {
        screeshotmsg.GetComponent<Animation>().Play("SmsgUp");
        yield return new WaitForSeconds(2);
        screeshotmsg.GetComponent<Animation>().Play("SmsgDown");

    }

}
