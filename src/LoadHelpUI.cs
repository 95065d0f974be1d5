/*
 * Loads the help panel for the current scene from a locally stored asset bundle. Start looks
 * through UIManager.instance.m_UI for entries whose filename equals the loaded scene's name. For
 * each match it waits for LoadSenceUI to instantiate HelpUI_panel under UIContainer, then closes
 * the loading screen through LoadingManager.
 */
using UnityEngine;
using System.Collections;

public class LoadHelpUI : MonoBehaviour 
{
    public GameObject UIContainer;

	// Use this for initialization
	void Start () 
    {
        StartSenceUI();
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    public void StartSenceUI()
    {
        for (int i = 0; i < UIManager.instance.m_UI.Count;i++)
        {
            if (Application.loadedLevelName == UIManager.instance.m_UI[i].filename)
            {
                StartCoroutine(SetSenceUI(UIManager.instance.m_UI[i]));
            }
        }
    }

    private IEnumerator SetSenceUI(UIDownloadVo vo)
    {
        // Waiting on the nested coroutine means CloseLoadSence runs only after it finishes,
        // whether the panel loaded or the download failed.
        yield return StartCoroutine(LoadSenceUI(vo));

        LoadingManager.Instance.CloseLoadSence();
    }


    IEnumerator LoadSenceUI(UIDownloadVo vo)
    {
        string path = string.Empty;

        path = "file:///" + vo.ui.localUrl;

        ValnoniaDebug.Log(path );

        WWW www = new WWW(path);
        yield return www;

        if (www.error != null)
        {
            ValnoniaDebug.Log(www.error);
            www.Dispose();
            yield break;
        }

        if (www.isDone)
        {
            AssetBundle ab = www.assetBundle;
            GameObject p = (Instantiate(ab.LoadAsset("HelpUI_panel")) as GameObject);

            ValnoniaDebug.Log(p.name);

            p.transform.parent = UIContainer.transform;
            p.transform.localScale = Vector3.one;
            p.transform.localPosition = Vector3.zero;

            // Unload(false) frees the bundle's data but keeps the panel already instantiated from
            // it.
            ab.Unload(false);
            www.Dispose();
        }

        Resources.UnloadUnusedAssets();
    }
}
