/*
 * Takes a screenshot at four times screen resolution from a button or the Space key. The button is
 * hidden 0.1 s beforehand so it isn't captured and is shown again 0.2 s after.
 */
using UnityEngine;

public class ScreenshotUtils : MonoBehaviour
{
    private int index = 0;
    private bool hideGUI = false;

    private void OnGUI()
    {
        if (!hideGUI)
        {
            if (GUI.Button(new Rect(0, 0, 200, 200), "Screenshot " + Time.timeScale))
            {
                hideGUI = true;
                Invoke("CaptureScreenshot", 0.1f);
            }
            if (Input.GetKey(KeyCode.Space))
            {
                hideGUI = true;
                Invoke("CaptureScreenshot", 0.1f);
            }            
        }

        
    }

    private void CaptureScreenshot()
    {
        // File numbers start at 0 for each component instance.
        Application.CaptureScreenshot("EVScreenshot_" + index + ".png", 4);
        index++;
        print(Application.persistentDataPath);
        Invoke("SetGUI", 0.2f);
        
    }

    private void SetGUI()
    {
        hideGUI = false;
    }
}
