/*
 * On scene start, finds the UI package whose filename equals the loaded scene's name and loads its
 * "ARUI_Panel" prefab from the local asset bundle under UIContainer. The loading screen is closed
 * only after that load finishes.
 */
using UnityEngine;
using System.Collections;

public class sceneload : MonoBehaviour
{
    public GameObject UIContainer;

    void Start()
    {
        StartSenceUI();

    }
    // Update is called once per frame
    void Update()
    {
    }
    public void loadscene1(string n)
    {
        Application.LoadLevel(n);
    }

	//读取各场景的UI。
    #region
	public void StartSenceUI()
    {
		// Every matching entry starts its own coroutine, so duplicate names would attach the panel
		// more than once.
		for( int i = 0; i <UIManager.instance.m_UI.Count; i++ )
        {
			if(Application.loadedLevelName == UIManager.instance.m_UI[i].filename)
            {
				StartCoroutine(SetSenceUI(UIManager.instance.m_UI[i]));
            }
        }
    }
    private IEnumerator SetSenceUI( UIDownloadVo vo )
    {
        // Waits for the bundle load to finish before closing the loading screen.
        yield return StartCoroutine(LoadSenceUI(vo));
        LoadingManager.Instance.CloseLoadSence();

    }
    private IEnumerator LoadSenceUI( UIDownloadVo vo)
    {
        string path = string.Empty;
        if (Application.platform == RuntimePlatform.Android)
        {
            path = "file:///" + vo.ui.localUrl;
        }
        else
        {
            path = "file:///" + vo.ui.localUrl;
            ValnoniaDebug.Log(path + " !!!!!!!!!");
        }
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
            AssetBundle assetBundle = www.assetBundle;
            GameObject go = Instantiate(assetBundle.LoadAsset("ARUI_Panel")) as GameObject;
            ValnoniaDebug.Log(go);
            // Parents the panel under UIContainer and resets its scale and position so it sits at
            // the container's origin.
            go.transform.parent = UIContainer.transform;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            // Unload(false) frees the bundle data while keeping the instantiated panel alive.
            assetBundle.Unload(false);
            www.Dispose();
        }
        Resources.UnloadUnusedAssets();

    }
    #endregion
}
