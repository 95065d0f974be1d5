/*
 * Runs a rotating banner of ads that only shows when UIManager has ads enabled. At start it copies
 * each ad's link and local image path from UIManager and loads each image from disk into its
 * texture. A drag to the right or left moves to the next or previous banner and wraps around at
 * either end, while a press released at the same x opens the current ad's link.
 */
using UnityEngine;
using System.Collections;

public class AdSetting : MonoBehaviour {

    private int m_num = 0;
    public GameObject[] ad = new GameObject[3];

    public string[] adUrl = new string[3];
    public UISprite[] m_UISprite = new UISprite[3];

    public UITexture[] m_UITexture = new UITexture[3];
    public string [] localUrl =new string[3];
    private int oldPos;
    private int pos;
    private string path;
    void Start()
    {

        if (!UIManager.instance.isAd)
        {
            this.gameObject.SetActive(UIManager.instance.isAd);
        }
        else {
            SetAdActive(m_num);
            for (int i = 0; i < adUrl.Length; i++)
            {
                adUrl[i] = UIManager.instance.ad[i].adUrl;
                localUrl[i] = UIManager.instance.ad[i].ad.localUrl;
                StartCoroutine(LoadTexture(i));
            }
        }
       
    }
    void Update()
    {

    }
    /// <summary>
    /// The x position at press is compared with the x position at release, so vertical movement is
    /// ignored.
    /// </summary>
    void OnPress(bool isPress)
    {
        if (isPress)
        {
            oldPos = (int)Input.mousePosition.x;
        }
        else
        {
            pos = (int)Input.mousePosition.x;
            if (oldPos < pos)
            {
                m_num++;
                if (m_num < ad.Length)
                {
                    SetAdActive(m_num);
                }
                else
                {
                    // This wraps forward: with three ads, moving past index 2 returns to 0.
                    m_num = 0;
                    SetAdActive(m_num);
                }
            }
            else if (oldPos > pos)
            {
                m_num--;
                if (m_num >= 0)
                {
                    SetAdActive(m_num);
                }
                else
                {
                    // This wraps backward: going left from index 0 lands on the last ad.
                    m_num = ad.Length - 1;
                    SetAdActive(m_num);
                }
            }
            else
            {
                Application.OpenURL(adUrl[m_num]);
            }
        }
    }
    private void SetAdActive(int num)
    {
        // Only the chosen ad object stays active, and its sprite is fully opaque while the others
        // drop to half alpha.
        for (int i = 0; i < ad.Length; i++)
        {
            if (i == num)
            {
                ad[i].SetActive(true);
                m_UISprite[i].alpha = 1;
            }
            else
            {
                ad[i].SetActive(false);
                m_UISprite[i].alpha = 0.5f;
            }
        }
    }
    IEnumerator LoadTexture(int i)
    {
        path = "file:///" + localUrl[i];
        WWW www = new WWW(path);
        yield return www;
        if (www.error != null)
        {
            ValnoniaDebug.Log(www.error);
        }

        else if (www.isDone)
        {
            m_UITexture[i].mainTexture = www.texture;
        }
    }
}
