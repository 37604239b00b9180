using UnityEngine;

/// <summary>
/// Hands a saved screenshot to the device share sheet.
/// </summary>
public class ScreenshotSharer : MonoBehaviour
{
    public static ScreenshotSharer Instance { get; private set; }

    void Awake()
    {
        if (Instance)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    public void ShareScreenshot(string path)
    {
        Device.ShareSheet.Share(path);
    }
}
