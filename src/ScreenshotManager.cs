/*
 * Captures the screen to a JPG file. Save waits for the end of the frame, then CaptureCamera reads
 * the full screen into an RGB24 texture and writes it to path. A write error is logged, and the
 * texture is still returned.
 */
using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// 截屏：取屏幕画面为贴图并存成 jpg
/// </summary>
public class ScreenshotManager
{
    /// <summary>
    /// 截图序号（文件名用），即 InforPHP.ScreenShotNumber（存在 PlayerPrefs 里），重启后接着编号
    /// </summary>
    public static int ScreenShotNumber
    {
        get { return InforPHP.ScreenShotNumber; }
        set { InforPHP.ScreenShotNumber = value; }
    }

    /// <summary>
    /// 等这一帧画完后把屏幕存到 path（相册 album 由设备保存，这里只记日志）
    /// </summary>
    public static IEnumerator Save(string path, string album, bool callback)
    {
        // ReadPixels needs the finished frame, hence the wait; Save only does this when it is run
        // as a coroutine.
        yield return new WaitForEndOfFrame();
        CaptureCamera(path);
        if (callback)
            Debug.Log("screenshot saved to " + album + ": " + path);
    }

    /// <summary>
    /// 取屏幕画面为贴图并写到 path
    /// </summary>
    public static Texture2D CaptureCamera(string path)
    {
        Texture2D tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, false);
        tex.Apply();
        try
        {
            File.WriteAllBytes(path, tex.EncodeToJPG());
        }
        catch (System.Exception e)
        {
            Debug.LogError("save screenshot failed: " + e.Message);
        }
        return tex;
    }
}
