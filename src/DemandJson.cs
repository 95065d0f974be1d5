/*
 * Fetches the remote advert list, then writes it to NewJsonData.json only when its "show" field is
 * 1. After that it enables GetJson. When show is not 1, the coroutine ends first, so GetJson is
 * never enabled and no banners appear.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LitJson;

public class DemandJson : MonoBehaviour
{
    [SerializeField]
    private GameObject closeButton;
    [SerializeField]
    private GameObject texture;
    [SerializeField]
    private GameObject texture832;
    private bool texExist = false;
    private string jsonDownload;
    private string url = ConfigFile.ServerUrl("https://m.misabex.example/Advert/Android/NewJsonData.json");

    private string step = string.Empty;

    void Start()
    {
        closeButton.SetActive(false);
        jsonDownload = "什么也没发生";
        StartCoroutine(JsonDownload(url));
    }


    /// <summary>
    /// The ad is shown only when "show" is the integer 1. A value of 0 or 2 hides it.
    /// </summary>
    bool IsShowAdvertising(string json)
    {
        Debug.Log("---------" + json);
        bool isShow = true;
        JsonData mJd = JsonMapper.ToObject(json);
        int ceshi = (int)mJd["show"];
        isShow = ceshi == 1 ? true : false;
        Debug.Log("_ishwo " + isShow);
        return isShow;
    }





    public IEnumerator JsonDownload(string url)
    {
        WWW www = new WWW(url);

        yield return www;

        if (string.IsNullOrEmpty(www.error) && AdvertDownloadManager.CheckInternet())
        {
            // The first three bytes, the length of a UTF-8 byte order mark, are dropped before
            // parsing. The file written below keeps all bytes.
            var jsonStr = System.Text.Encoding.UTF8.GetString(www.bytes, 3, www.bytes.Length - 3);
            if (!IsShowAdvertising(jsonStr))
                yield break;

            string path = AdvertDownloadManager.Path("NewJsonData", "json", false);
            byte[] data = www.bytes;

            try
            {
                File.WriteAllBytes(path, data);
            }
            catch (System.Exception e)
            {
                step = e.ToString();

                throw;
            }

            jsonDownload = "下载json成功";
        }
        else
        {
            jsonDownload = "下载json失败";
        }

        // This is reached on a successful download and on a failed one, so the next step always
        // runs unless the list turned the ad off.
        GetComponent<GetJson>().enabled = true;
    }

    private void OnGUI()
    {
    }

    private Dictionary<string, DicDataType> SetOldTexture(string path)
    {
        Dictionary<string, DicDataType> dic = new Dictionary<string, DicDataType>();

        if (File.Exists(GetJson.oldJsonPath))
        {
            GetJson.SetData(GetJson.GetData(path), dic, PlayerPrefs.GetInt("Maximum"));
        }

        return dic;
    }

    /// <summary>
    /// Same check as in AdvertDownloadManager. The first missing image ends the loop with false.
    /// </summary>
    private bool CheckTexture(Dictionary<string, DicDataType> dic, int max)
    {
        try
        {
            for (int i = 1; i <= max; i++)
            {
                string number = "number" + i;

                if (dic.Keys.Contains(number))
                {
                    if (!File.Exists(AdvertDownloadManager.Path(dic[number].name, "jpg", false)))
                    {
                        break;
                    }
                }
                if (i >= max)
                {
                    return true;
                }
            }
        }
        catch (System.Exception)
        {
            throw;
        }

        return false;
    }
}
