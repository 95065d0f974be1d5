/*
 * Holds the state shared by every advert script: file paths, banner count, version and parsed
 * entries. On start it parses the new list if one exists and the device is online, then enables
 * AdvertDownloadManager, which depends on these statics. UnifiedJson resets them after the list is
 * promoted.
 */
using LitJson;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class GetJson : MonoBehaviour
{
    /// <summary>
    /// Number of entries, keyed "number1" to "number&lt;max&gt;"; GetData sets it.
    /// </summary>
    public static int maximum;

    // 打开的Json完整路径地扯
    public static string oldJsonPath;
    public static string newJsonPath;

    // 版本号（去除特殊符号）
    public static string version;

    // 用来存放裂变贴图的数据
    public static Dictionary<string, DicDataType> dicOfTexture;

    private void Start()
    {
        newJsonPath = AdvertDownloadManager.Path("NewJsonData", "json", false);
        oldJsonPath = AdvertDownloadManager.Path("OldJsonData", "json", false);
        version = string.Empty;
        maximum = 0;

        dicOfTexture = new Dictionary<string, DicDataType>();

        if (File.Exists(newJsonPath) && AdvertDownloadManager.CheckInternet())
        {
            // Arguments are evaluated left to right, so GetData sets maximum before it is passed
            // in.
            SetData(GetData(newJsonPath), dicOfTexture, maximum);
        }

        GetComponent<AdvertDownloadManager>().enabled = true;
    }

    /// <summary>
    /// Reads the whole file and records "max" and "version" in the statics. It returns null for an
    /// empty file, and SetData then adds nothing.
    /// </summary>
    public static JsonData GetData(string filePath)
    {
        StreamReader jsonReader = new StreamReader(filePath);

        string jsonText;  //总字符串
        jsonText = jsonReader.ReadToEnd();
        jsonReader.Close(); //关闭
        jsonReader.Dispose();

        if (jsonText.Length != 0)
        {
            JsonData jsonData = JsonMapper.ToObject(jsonText);  //JsonMapper.ToObject(jsonText)把字符串解析为Json

            maximum = System.Convert.ToInt32(jsonData["max"].ToString());
            version = jsonData["version"].ToString();

            return jsonData;
        }

        return null;
    }

    /// <summary>
    /// Each key from number1 to number&lt;max&gt; must have name, picture and link. Add throws on a
    /// repeated key, so the dictionary must start empty.
    /// </summary>
    public static void SetData(JsonData data, Dictionary<string, DicDataType> dic, int max)
    {
        if (data != null)
        {
            for (int i = 1; i <= max; i++)
            {
                string number = "number" + i;

                DicDataType value = new DicDataType();

                value.name = data[number]["name"].ToString();
                value.pic = data[number]["picture"].ToString();
                value.link = data[number]["link"].ToString();

                dic.Add(number, value);
            }
        }
    }

    /// <summary>
    /// Loads the version from the new list when it is not yet known. True means it matches the
    /// version saved in PlayerPrefs, so the old list is current.
    /// </summary>
    public static bool CheckVersion()
    {
        if (version == string.Empty && File.Exists(newJsonPath))
        {
            JsonData data = GetData(newJsonPath);
            if (data != null)
            {
                version = data["version"].ToString();
            }
        }

        if (PlayerPrefs.GetString("Version") == null)
        {
            return false;
        }

        if (version == PlayerPrefs.GetString("Version"))
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
