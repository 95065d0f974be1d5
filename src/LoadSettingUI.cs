/*
 * Builds the settings screen on Start. For each UIManager UI entry whose filename matches the
 * current scene name, it loads that entry's local asset bundle, places the SettingUI asset under
 * UIContainer and then closes the loading screen. The loading screen closes once the load
 * coroutine ends, even when the request reports an error.
 */
using UnityEngine;
using System.Collections;

public class LoadSettingUI : MonoBehaviour {
    public GameObject UIContainer;

	void Start () {
        StartSenceUI();
	}
	
	void Update () {
	
	}

    public void StartSenceUI()
    {
        ValnoniaDebug.Log(UIManager.instance.m_UI.Count);
        for (int i = 0; i < UIManager.instance.m_UI.Count; i++)
        {
            ValnoniaDebug.Log(Application.loadedLevelName + UIManager.instance.m_UI[i].filename);
            if (Application.loadedLevelName == UIManager.instance.m_UI[i].filename)
            {
                StartCoroutine(SetSenceUI(UIManager.instance.m_UI[i]));
            }
        }
    }

    IEnumerator SetSenceUI(UIDownloadVo vo)
    {
        yield return StartCoroutine(LoadSenceUI(vo));
        LoadingManager.Instance.CloseLoadSence();
    }

    IEnumerator LoadSenceUI(UIDownloadVo vo)
    {
        string path = string.Empty;
        path = "file:///" + vo.ui.localUrl;
        ValnoniaDebug.Log(path);

        WWW www = new WWW(path);
        yield return www;
        if (www.error != null)
        {
            ValnoniaDebug.Log(www.error);
        }
        else if (www.isDone)
        {
            AssetBundle ab = www.assetBundle;
			// The bundle must hold an asset named SettingUI. Unloading with false afterwards keeps
			// the new instance alive.
			GameObject go = Instantiate(ab.LoadAsset("SettingUI")) as GameObject;
            go.transform.parent = UIContainer.transform;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            ab.Unload(false);
            www.Dispose();
        }
        Resources.UnloadUnusedAssets();
    }

}
