/*
 * Shows one category entry that, when clicked, scrolls the shared panel built by BookTypeView to
 * that category's title. Init caches the collider and the texture and reads this category's item
 * count from UIManager.instance.typeAll. Start then loads the cover image from the local file URL
 * and falls back to the remote URL if that fails. A type of -1 marks an entry with no image;
 * clicking it returns the panel to its start.
 */
using UnityEngine;
using System.Collections;

public class BookKindView : MonoBehaviour
{
    private BoxCollider m_box;

    public int type;
    private int typeNum;
    private string path;
    private UITexture tex;
    private bool _isLoadRemoteTexture;

    public bool isOpen = true;
	// Use this for initialization
	void Start ()
    {
        if (type == -1)
        {
            return;
        }

        StartCoroutine(LoadTexture());

	}
	
	// Update is called once per frame
	void Update ()
    {

	}


    public void Init()
    {
        m_box = this.gameObject.GetComponent<BoxCollider>();
        tex = this.gameObject.GetComponent<UITexture>();
        // A closed entry keeps its image but loses its collider, so NGUI sends it no clicks.
        if (!isOpen)
        {
            m_box.enabled = false;
        }

        if (UIManager.instance.typeAll.Length > type)
        {
            typeNum = UIManager.instance.typeAll[type].Count;
            ValnoniaDebug.Log("typeNum" + typeNum);
        }
    }

    private void OnClick()
    {
        if (type == -1)
        {
            MyARView2.instance.PanelScrollView.GetComponent<UIScrollView>().ResetPosition();
            return;
        }

        // BookTypeView.LoadType names each category title "type" plus its index, and this lookup
        // finds that title.
        GameObject click_type_object = MyARView2.instance.PanelScrollView.transform.Find("type" + type).gameObject;

        ValnoniaDebug.Log("kine pos :" + click_type_object.name + "  " + click_type_object.transform.localPosition);

        // The panel's y is set to the title's negated y plus kindOffset, which brings the title to
        // the top. For example, a title at y -600 with an offset of 20 gives y 620.
        MyARView2.instance.PanelScrollView.transform.localPosition = new Vector3(MyARView2.instance.PanelScrollView.transform.localPosition.x, -click_type_object.transform.localPosition.y + MyARView2.instance.kindOffset, 0);
    }

    IEnumerator LoadTexture()
    {
        yield return null;
        path = "file:///" + UIManager.instance.kind[type].kind.localUrl;

        WWW www = new WWW(path);

        yield return www;

        if (www.error!=null)
        {
            ValnoniaDebug.Log(100, "*", "www.error:" + www.error);
            StartCoroutine(_loadRemoteTextrue(UIManager.instance.kind[type].kind.remoteUrl));
        }

        if (www.isDone)
        {
            // _loadRemoteTextrue sets this flag before its first yield. After a local failure the
            // flag is therefore already true here, so the failed local result never overwrites the
            // remote one.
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
}
