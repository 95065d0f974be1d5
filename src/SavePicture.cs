/*
 * Captures the screen when an on-screen button is pressed, uploads the capture as a PNG form post
 * and saves a JPG copy to the project data folder. The capture coroutine waits for the end of the
 * frame, then hands the upload to a second coroutine that waits for the server's reply.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class SavePicture : MonoBehaviour {
    string path;
    public Material image;
    /// <summary>
    /// Appended to the device id and increased per capture, so uploads in one session get distinct
    /// names, e.g. id0 then id1.
    /// </summary>
    int n = 0;
    string url = ConfigFile.ServerUrl("http://localhost/UpLoad/UnityUpload.php");
    void Start()
    {
        path = Application.dataPath+"/wukuaTurret.jpg";
    }

    void OnGUI()
    {
        if (GUI.Button(new Rect(100, 100, 100, 100), "SavePic"))
        {
            ValnoniaDebug.Log(path);
            StartCoroutine(getTexture2d());
        }
    }

    IEnumerator getTexture2d()
    {
        // wait for graphics to render
        yield return new WaitForEndOfFrame();
        //截取屏幕大小
        int width = Screen.width;
        int height = Screen.height;
        Texture2D tex = new Texture2D(width,height,TextureFormat.RGB24,false);
        //读取屏幕像素信息并存储为纹理数据
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0,false);
        tex.Apply();
        //编码
        byte[] bytes = tex.EncodeToPNG();

        string devicename = SystemInfo.deviceUniqueIdentifier;

        ValnoniaDebug.Log(devicename);
        WWWForm form = new WWWForm();
        form.AddField("Name", devicename + n);
        n++;
        form.AddBinaryData("post", bytes);
        WWW www = new WWW(url, form);
        StartCoroutine(PostData(www));
        // The PNG bytes already belong to the form, so destroying the texture next does not affect
        // the upload.
        File.WriteAllBytes(path, tex.EncodeToJPG());
        //释放资源
        Destroy(tex);
    }
    IEnumerator PostData(WWW www)
    {
        yield return www;
        ValnoniaDebug.Log(www.text);
        www.Dispose();
    }


    /// <summary>
    /// Loads Screenshot.png from the persistent data folder into the material's main texture, and
    /// overwrites path with that folder.
    /// </summary>
    IEnumerator getCaptureFf()
    {
        path = Application.persistentDataPath;
        ValnoniaDebug.Log("path  "+ path);
        WWW www = new WWW("file://" + path  + "/Screenshot.png");
        yield return www;
        image.mainTexture = www.texture;
    }
}
