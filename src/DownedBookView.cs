/*
 * Shows one already downloaded book with a long-press delete mode. Update counts how long the item
 * is held, using the flag set by OnPress. After one second the delete button appears and the
 * rotation tween starts. A click then either leaves delete mode or opens the AR scene. The delete
 * button removes the local record, both downloads and the matching last-book setting, then
 * disables the item. Init caches the tween, surface entry, texture and collider these handlers
 * use, so it must run first.
 */
using UnityEngine;
using System.Collections;

public class DownedBookView : MonoBehaviour
{
    private float time;
    private bool isPress;
    private TweenRotation tween;
    public GameObject delete;
    private bool isDelete;

    public int type;
    public int typeNum;
    private SurfaceDownloadVo Sdvo;//识别图资源
    private VRCardPackageDownloadVo m_vrvo;//模型包资源

    private BookDownList list;
    private UITexture m_UITexture;
    private BoxCollider m_BoxCollider;
    private bool _isLoadRemoteTexture;
	// Use this for initialization
	void Start ()
    {
        StartCoroutine(LoadTexture());
	}

    public void Init()
    {
        tween = this.gameObject.GetComponent<TweenRotation>();
        list = this.gameObject.transform.parent.GetComponent<BookDownList>();
        Sdvo = DownloadManager.instance.GetSurface(typeNum, type);
        m_UITexture = this.gameObject.GetComponent<UITexture>();
        UIEventListener.Get(delete).onClick = DeleteBook;
        m_BoxCollider = this.gameObject.GetComponent<BoxCollider>();
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Time only accumulates while the item is pressed, and releasing resets it, so the hold
        // must be unbroken.
        if (isPress)
        {
            time += Time.deltaTime;
            if (time > 1.0f)
            {
                delete.SetActive(true);
                tween.enabled = true;
                isDelete = true;
                // The press flag is cleared once the threshold passes, so delete mode is entered
                // once per hold.
                isPress = false;
            }

        }
        else
        {
            time = 0;
        }
	}

    private void OnPress(bool b)
    {
        if (b)
        {
            isPress = true;
        }
        else
        {
            isPress = false;
        }
    }

    private void OnClick()
    {
        if (isDelete)
        {
            isDelete = false;
            tween.enabled = false;
            delete.SetActive(false);
            // Resets the rotation left by the tween so the item stands straight again.
            this.gameObject.transform.eulerAngles = Vector3.zero;
        }
        else
        {
            ValnoniaDebug.Log("进入AR场景 ：" + Sdvo.filename);
            // Filenames containing "story" are not saved as the last book.
            if (!Sdvo.filename.Contains("story"))
            {
                PlayerPrefs.SetString("lastBookName", Sdvo.filename);
            }

            SceneManager.LoadScene("ARGame");
        }
    }

    private void DeleteBook(GameObject button)
    {
        LocalData.Instance.DeleteData(type, typeNum);
        // The config is read first, as BookView does before looking up the package that DeleteData
        // then deletes.
        DownloadManager.instance.ReadConfigFile(Sdvo);
        StartCoroutine(DeleteData());
        
        ValnoniaDebug.Log(Sdvo.filename + " " + Record.lastBookName + " !!!!!!!!!!!!!!");
        // The saved last book is cleared only when it names the deleted book.
        if (Sdvo.filename == Record.lastBookName)
        {
            PlayerPrefs.DeleteKey("lastBookName");
        }
        delete.SetActive(false);
        isDelete = false;
        tween.enabled = false;
        this.gameObject.transform.eulerAngles = Vector3.zero;
        // The item stays in the list but can no longer be clicked, and it is shown half
        // transparent.
        m_BoxCollider.enabled = false;
        m_UITexture.alpha = 0.5f;
    }

    IEnumerator DeleteData()
    {
        // Deletion runs a tenth of a second later, after the config read above.
        yield return new WaitForSeconds(0.1f);
        if (Sdvo != null)
        {
            DownloadManager.instance.Delete(Sdvo);
        }
        // The package is looked up again here rather than relying on the lookup made after the
        // cover loaded.
        m_vrvo = DownloadManager.instance.GetArcardPackage(typeNum, type);
        if (m_vrvo != null)
        {
            ValnoniaDebug.Log("模型的名字: " + m_vrvo.name);
            DownloadManager.instance.Delete(m_vrvo);
        }

    }


    IEnumerator LoadTexture()
    {
        BookType b = UIManager.instance.GetBook(type, typeNum);
        string path = "file:///" + b.tex.localUrl;

        WWW www = new WWW(path);

        yield return www;

        if (www.error != null)
        {
            ValnoniaDebug.Log("www.error" + www.error);
            StartCoroutine(_loadRemoteTextrue(b.tex.remoteUrl));
        }

        if (www.isDone)
        {
            // The remote loader sets this flag before its first yield, so a failed local load is
            // never shown.
            if (!_isLoadRemoteTexture)
            {
                m_UITexture.mainTexture = www.texture;
            }

            www.Dispose();
            Resources.UnloadUnusedAssets();

        }

        m_vrvo = DownloadManager.instance.GetArcardPackage(typeNum, type);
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
            if (www.error == null) m_UITexture.mainTexture = www.texture;
            www.Dispose();
            Resources.UnloadUnusedAssets();
        }
    }
}
