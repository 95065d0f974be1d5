/*
 * Loads an asset bundle from a local file through WWW in a coroutine started from Start. It logs
 * every asset name, puts a MainMenuUI instance under this object at zero position and unit scale,
 * and then unloads the bundle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class valnoniaTest : MonoBehaviour
{
    string path="C:/Users/devuser/AppData/LocalLow/Elriro/____________/UI/MainMenuUI/MainMenuUI13.assetbundle";
  
    private IEnumerator LoadSenceUI(string str)
    {

        ValnoniaDebug.Log("开始加载场景" + Time.time);

        // This local path shadows the field; the field only supplies the argument passed from
        // Start.
        string path = string.Empty;

        path = "file:///" + str;

        ValnoniaDebug.Log(path);
        WWW www = new WWW(path);
        yield return www;
        if (www.error != null)
            ValnoniaDebug.Log(www.error);
        else if (www.isDone)
        {
            ValnoniaDebug.Log("loaded " + path);
            AssetBundle bundle;

            bundle = www.assetBundle;
            for (int i = 0; i < bundle.GetAllAssetNames().Length; i++)
            {
                ValnoniaDebug.Log(bundle.GetAllAssetNames()[i]);
            }
            GameObject Tempgo = Instantiate(bundle.LoadAsset("MainMenuUI")) as GameObject;
            Tempgo.transform.parent = gameObject.transform;
            Tempgo.transform.localScale = Vector3.one;
            Tempgo.transform.localPosition = Vector3.zero;

            // Unload(false) frees the bundle but keeps the assets already loaded from it, so the
            // instantiated menu stays intact.
            bundle.Unload(false);
        }
        www.Dispose();

        // Runs whether or not the load succeeded.
        Resources.UnloadUnusedAssets();


    }

    // Use this for initialization
    void Start ()
    {
        StartCoroutine(LoadSenceUI(path));
    }
	
	// Update is called once per frame
	void Update () {
		
	}



    
    public void ConfigRead()
    {
       
    }

    
}
