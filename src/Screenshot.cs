/*
 * Developer tool kept alive across scenes as a single instance. S captures a numbered PNG into a
 * per-resolution folder beside Assets, R and D move the number back or forward, Z renders the main
 * camera straight to a file, and = and - change game speed. The number is saved to PlayerPrefs
 * after each change, so numbering continues between runs.
 */
using System.Collections.Generic;
using UnityEngine;

public class Screenshot : MonoBehaviour
{
    public enum Device
    {
        _480x800_Tall,
        _800x480_Wide,
        _720x1280_Tall,
        _1280x720_Wide,
        _1080x1920_Tall,
        _1920x1080_Wide,
        _1600x2560_Tall,
        _2560x1600_Wide,
        _3_5_IPhone_Tall,
        _3_5_IPhone_Wide,
        _4_IPhone_Tall,
        _4_IPhone_Wide,
        _4_7_IPhone_Tall,
        _4_7_IPhone_Wide,
        _5_5_IPhone_Tall,
        _5_5_IPhone_Wide,
        _IPadPro_Tall,
        _IPadPro_Wide,
        Custom
    }


    /// <summary>
    /// Set by the first copy; later copies destroy themselves in Start.
    /// </summary>
    private static Screenshot instance;
    string folderPath;
    public Device Resolution;
    public int startNumber = 1;
    int timescale = 1;

    void Start()
    {
        if (instance == null)
        {
            gameObject.name = "Screenshoot";
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }

        // On a first run the key is absent, so GetInt returns 0 and replaces the inspector value.
        startNumber = PlayerPrefs.GetInt("StartNumberzaScreenshotove");
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.S))
        {
            // dataPath ends in "Assets", so removing six characters leaves the project folder.
            // "_720x1280_Tall" loses its leading underscore, giving Screenshots/720x1280_Tall/.
            folderPath = Application.dataPath.Remove(Application.dataPath.Length - 6) + "Screenshots/" + Resolution.ToString().Remove(0, 1) + "/";

            if (!System.IO.Directory.Exists(folderPath))
            {
                System.IO.Directory.CreateDirectory(folderPath);
            }

            ScreenCapture.CaptureScreenshot(folderPath + startNumber + ".png");
            Debug.Log("Captured Screenshot: " + startNumber);
            startNumber++;
            PlayerPrefs.SetInt("StartNumberzaScreenshotove", startNumber);
        }
        else if (Input.GetKeyDown(KeyCode.R))
        {
            // Steps back one, never below 1, so the next S overwrites the last capture.
            if (startNumber > 1)
                startNumber -= 1;
            Debug.Log("Recapture Screenshot: " + startNumber);
            PlayerPrefs.SetInt("StartNumberzaScreenshotove", startNumber);
        }
        else if (Input.GetKeyDown(KeyCode.D))
        {
            startNumber += 1;
            Debug.Log("Ready to capture screenshot: " + startNumber);
            PlayerPrefs.SetInt("StartNumberzaScreenshotove", startNumber);
        }

        else if (Input.GetKeyDown(KeyCode.Z))
        {
            // Z advances the number first, then writes to a bare file name resolved against the
            // process working directory.
            startNumber += 1;
            Destroy(SaveScreenshotToFile(startNumber + ".png"));
            PlayerPrefs.SetInt("StartNumberzaScreenshotove", startNumber);
        }
    }

    void LateUpdate()
    {
        if (Input.GetKeyDown("="))
        {
            timescale += 1;
            Debug.Log("Time Scale is: " + timescale);
        }
        if (Input.GetKeyDown("-") && timescale > 0)
        {

            timescale -= 1;
            Debug.Log("Time Scale is: " + timescale);

        }

        // Applied every frame, so speed changes in whole steps starting from 1, and not below 0.
        Time.timeScale = timescale;
    }

    public static Texture2D TakeScreenShot()
    {
        return ScreenshotTaker();
    }

    static Texture2D ScreenshotTaker()
    {
        int resWidth = 720;
        int resHeight = 1280;
        Camera camera = Camera.main;
        // The camera renders into this 720x1280 texture instead of the screen. ReadPixels copies
        // from RenderTexture.active, so active must be set after Render and before reading. Both
        // are then cleared so the camera draws to the screen again.
        RenderTexture renderTexture = new RenderTexture(resWidth, resHeight, 32);
        camera.targetTexture = renderTexture;

        Texture2D screenShotTexture = new Texture2D(resWidth, resHeight, TextureFormat.ARGB32, false);
       
        camera.Render();
        RenderTexture.active = renderTexture;
        screenShotTexture.ReadPixels(new Rect(0, 0, resWidth, resHeight), 0, 0);
        screenShotTexture.Apply();

        camera.targetTexture = null;
        RenderTexture.active = null;
        Destroy(renderTexture);

        return screenShotTexture;
    }

    public static Texture2D SaveScreenshotToFile(string fileName)
    {
        Texture2D _texture = ScreenshotTaker();
        byte[] bytes = _texture.EncodeToPNG();
        Debug.Log(fileName);
        System.IO.File.WriteAllBytes(fileName, bytes);

        return _texture;
    }
}
