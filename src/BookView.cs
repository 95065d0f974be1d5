/*
 * Shows one book cover with a download mask and drives its two-stage download through
 * DownloadManager.instance. The mask's fillAmount shows progress inversely: the recognition-image
 * surface counts for 20% and the model package for 80%. A fill of 1 means nothing is downloaded,
 * 0.8 means the surface is complete, and 0 means ready. Init binds the buttons, loads the cover
 * and sets the mask, and must run first. DownAllAsset starts the surface download, and Update
 * queues the package once the surface finishes. The down and pause buttons swap, and pausing or
 * destroying the view pauses the running stage.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 显示书籍图片/判断状态
/// </summary>
public class BookView : MonoBehaviour {

    public int type;
    public int typeNum;
    private string path;
    private UITexture tex;
    public GameObject down;
    public GameObject pause;
    public GameObject mask;

    private SurfaceDownloadVo Sdvo;
    private VRCardPackageDownloadVo m_vrvo;

    /// <summary>
    /// True while the surface download runs; Update watches it to start the package stage.
    /// </summary>
    private bool isAssetOfIdentify;
    private UISprite m_UISprite;//图标进度条

    /// <summary>
    /// Makes the surface-to-package handover run only once; it is cleared when the package
    /// completes.
    /// </summary>
    private bool m_switch = false;
    /// <summary>
    /// True while the package download runs; Update then tracks the combined progress.
    /// </summary>
    private bool isAssetOfModel;
    private bool _isLoadRemoteTexture;

    void Update()
    {
        if (isAssetOfIdentify)
        {
            if (!isAssetOfModel)
            {
                // Example: a surface progress of 0.5 gives a fill of 0.9.
                m_UISprite.fillAmount = 1 - Sdvo.Progress * 0.2f;
                ValnoniaDebug.Log(Sdvo.Progress + " !!!");
            }

            // A surface progress of 1 gives 0.8, the point where the surface is done and the
            // package gets queued.
            if (m_UISprite.fillAmount == 0.8f && !isAssetOfModel)//识别图
            {
                ValnoniaDebug.Log(" ---------- 开始下载模型-------- :" + m_UISprite.fillAmount);
                if (!m_switch)
                {
                    m_switch = true;
                    isAssetOfIdentify = false;
                    StartCoroutine(loaddatasetAll(true));
                    //记录资源
                    if (Sdvo.field != 10)
                    {
                        LocalData.Instance.SaveData(type, typeNum);
                    }
                    
                }
            }
        }


        if (isAssetOfModel)
        {
            // Example: a complete surface and a half-done package give 1 - (0.2 + 0.4) = 0.4.
            m_UISprite.fillAmount = 1 - (Sdvo.Progress * 0.2f + m_vrvo.NoIconProgress * 0.8f);
            // At 0 both stages are done. The flags reset and both buttons hide, so a click now
            // opens the AR scene.
            if (m_UISprite.fillAmount == 0)
            {
                ValnoniaDebug.Log(@"wwwwwwww " + Sdvo.filename);
                isAssetOfModel = false;
                m_switch = false;
                down.SetActive(false);
                pause.SetActive(false);
            }
        }
    }

    public void Init()
    {
        UIEventListener.Get(gameObject).onClick = GoToARGame;
        UIEventListener.Get(down).onClick = DownAsset;
        UIEventListener.Get(pause).onClick = PauseDown;
        ValnoniaDebug.Log("book :" + type + " " + typeNum);
        tex = this.gameObject.GetComponent<UITexture>();
        ValnoniaDebug.Log("**********************" + UIManager.instance.typeAll[type].Count + " " + typeNum);
        // A book whose typeNum is past the end of its category's list gets no surface, texture or
        // mask.
        if (UIManager.instance.typeAll[type].Count > typeNum)
        {
            Sdvo = DownloadManager.instance.GetSurface(typeNum, type);
            StartCoroutine(LoadTexture());
            m_UISprite = mask.GetComponent<UISprite>();
            if (m_UISprite == null)
            {
                ValnoniaDebug.Log("空的");
            }
            else
            {
                ValnoniaDebug.Log("的");
            }
            if (Sdvo != null)
            {
                // When the surface is finished, loadJson works out the package state. Otherwise
                // only the surface share is shown.
                if (Sdvo.Progress == 1) //文件已下载
                {
                    StartCoroutine(loadJson());
                }
                else
                {
                    ValnoniaDebug.Log(Sdvo.filename + " ***" + Sdvo.json.totalBytes);
                    m_UISprite.fillAmount = 1 - Sdvo.Progress * 0.2f;
                }
            }

        }
    }

    IEnumerator loaddatasetAll(bool isloadModel)
    {
        yield return new WaitForEndOfFrame();
        // Field 10 entries stop after the surface; no package is read or queued.
        if (Sdvo.field == 10)
        {
            ValnoniaDebug.Log("BookView1");
        }
        else
        {
            DownloadVo vo = DownloadManager.instance.GetSurfaceFaceVoByName(Sdvo.filename);
            // The package config is read once per surface entry. The stored flag keeps other views
            // of the same book from reading it again.
            if (DownloadManager.instance.IsStateOfArcardPackegeJsonLoaded(vo))
            {
                ValnoniaDebug.Log("已经读过JSON");
            }
            else
            {
                ValnoniaDebug.Log("还没有加载过json!!!!!!!!!!!!!!!");
                DownloadManager.instance.ReadConfigFile(Sdvo);
                DownloadManager.instance.SetStateOfArcardPackegeJsonState(vo, true);
                
            }

            m_vrvo = DownloadManager.instance.GetArcardPackage(typeNum, type);
            ValnoniaDebug.Log("#### " + m_vrvo.field + " " + m_vrvo.type);
            isAssetOfModel = true;
            if (isloadModel)
            {
                // With isloadModel false, the package would only be looked up, not queued.
                DownloadManager.instance.AddLoad(m_vrvo, false);
            }
        }
    }

    IEnumerator loadJson()
    {
        yield return null;

        if (Sdvo.field == 10)
        {
            ValnoniaDebug.Log("BookView2");
        }
        else
        {
            DownloadVo vo = DownloadManager.instance.GetSurfaceFaceVoByName(Sdvo.filename);
            if (DownloadManager.instance.IsStateOfArcardPackegeJsonLoaded(vo))
            {
                ValnoniaDebug.Log("已经读过JSON");
            }
            else
            {
                ValnoniaDebug.Log("还没有加载过json!!!!!!!!!!!!!!!");
                DownloadManager.instance.ReadConfigFile(Sdvo);
                DownloadManager.instance.SetStateOfArcardPackegeJsonState(vo, true);
                
            }

            m_vrvo = DownloadManager.instance.GetArcardPackage(typeNum, type);
            ValnoniaDebug.Log("@@@@ " + m_vrvo.field +" "+ m_vrvo.type );
            yield return new WaitForEndOfFrame();
            // Uses the same formula as Update. The result decides whether the down button is
            // offered.
            m_UISprite.fillAmount = 1 - (Sdvo.Progress * 0.2f + m_vrvo.NoIconProgress * 0.8f);
            if (m_UISprite.fillAmount == 0)
            {
                down.SetActive(false);
                pause.SetActive(false);
            }
            else
            {
                down.SetActive(true);
                pause.SetActive(false);
            }


        }
    }

    private void GoToARGame(GameObject button)
    {
        // Clicks do nothing until both downloads are complete.
        if (m_UISprite.fillAmount == 0)
        {
            ValnoniaDebug.Log("资源下载完成，直接进入场景！");

            // Filenames containing "story" are not remembered as the last book.
            if (!Sdvo.filename.Contains("story"))
            {
                PlayerPrefs.SetString("lastBookName", Sdvo.filename);

                ValnoniaDebug.Log("lastBookName  Sdvo.filename :"+ Sdvo.filename);
            }

            SceneManager.LoadScene("ARGame");

        }
    }


    private void DownAsset(GameObject button)
    {
        ValnoniaDebug.Log("资源没有下载完成，下载资源");

        DownAllAsset();

        down.SetActive(false);
        pause.SetActive(true);
    }

    private void PauseDown(GameObject button)
    {
        ValnoniaDebug.Log("暂停下载资源");
        // Clearing both flags stops Update from advancing the mask or chaining the next stage.
        isAssetOfIdentify = false;
        isAssetOfModel = false;
        
        // Above 0.8 the surface is still downloading, so it is paused; otherwise the package is
        // paused, if it was looked up.
        if (m_UISprite.fillAmount > 0.8f)
        {
            DownloadManager.instance.Pause(Sdvo);
        }
        else if (m_vrvo != null)
        {
            DownloadManager.instance.Pause(m_vrvo);
        }
        
        down.SetActive(true);
        pause.SetActive(false);
        
    }

    IEnumerator LoadTexture()
    {
        yield return null;
        BookType b = UIManager.instance.GetBook(type, typeNum);

        path = "file:///" + b.tex.localUrl;
        WWW www = new WWW(path);

        yield return www;

        if (www.error != null)
        {
            ValnoniaDebug.Log(100, "*", "www.error:" + www.error);
            StartCoroutine(_loadRemoteTextrue(b.tex.remoteUrl));
        }

        if (www.isDone)
        {
            // The remote loader sets this flag before its first yield, so a failed local load is
            // never shown.
            if (!_isLoadRemoteTexture)
            {
                tex.mainTexture = www.texture;
            }

            www.Dispose();
            Resources.UnloadUnusedAssets();


        }
    }

    IEnumerator _loadRemoteTextrue(string path)
    {
        _isLoadRemoteTexture = true;
        ValnoniaDebug.Log(100, "@", "下载远程路径图片");
        WWW www = new WWW(path);
        yield return www;

        if (www.error != null)
        {
            ValnoniaDebug.Log("www.error:" + www.error);
        }
        if (www.isDone)
        {
            if (www.error == null) tex.mainTexture = www.texture;
            www.Dispose();
            Resources.UnloadUnusedAssets();
        }
    }

    /// <summary>
    /// 等待下载，包括主章节，子章节以及主章节中子章节的Texture资源
    /// </summary>
    private void DownAllAsset()
    {
        if (m_UISprite == null)
        {
            ValnoniaDebug.Log("空的");
        }

        if (m_UISprite.fillAmount > 0.8f)//进度为1的时候就为文未下载状态，因为这是倒转的图片
        {
            ValnoniaDebug.Log("下载识别图资源，下载后再下载模型资源  " + Sdvo.filename + " " + type + " " + typeNum);
            ValnoniaDebug.Log("### " + path);
            // The surface is queued by filename, and Update takes over from here, queuing the
            // package when the fill reaches 0.8.
            DownloadManager.instance.AddSurfaceLoadByName(Sdvo.filename);
            isAssetOfIdentify = true;
        }
        else//下载Model资源
        {
            ValnoniaDebug.Log("下载模型资源");
            // A fill at or below 0.8 means the surface is done, so the package is queued directly.
            StartCoroutine(loaddatasetAll(true));
        }


    }


    void OnDestroy()
    {
        // On destruction, the stage the mask shows as running is paused by the same rule as
        // PauseDown.
        if (m_UISprite != null)
        {
            if (m_UISprite.fillAmount > 0.8f)//进度为1的时候就为文未下载状态，因为这是倒转的图片
            {
                DownloadManager.instance.Pause(Sdvo);
            }
            else if (m_vrvo != null)
            {
                DownloadManager.instance.Pause(m_vrvo);
            }
        }
    }
}
