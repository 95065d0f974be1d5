/*
 * On start, finds every UI record whose filename equals sceneUIName, loads its local asset bundle
 * in a coroutine and places the prefab named prefabName under uiContains. DownloadManager's data
 * is reset as soon as these loads are started, not after they finish.
 */
using UnityEngine;
using System.Collections;

public class LoadSceneUI : MonoBehaviour {

	public GameObject uiContains;

	public string prefabName;

	public string sceneUIName;

	void Start () {
		StartSenceUI ();
	}

	void Update () {
	
	}

	public void StartSenceUI(){

		for(int n=0;n<UIManager.instance.m_UI.Count;n++){
			if(UIManager.instance.m_UI[n].filename==sceneUIName){
				SetSenceUI(UIManager.instance.m_UI[n]);
			}
		}
		
		DownloadManager.instance.ResetDat ();
	}

	
	/// <summary>
	/// 设置首页的UI
	/// </summary>
	public void SetSenceUI(UIDownloadVo vo){
		StartCoroutine(LoadSenceUI(vo));
	}
	/// <summary>
	/// 加载首页的UI资源
	/// </summary>
	private IEnumerator LoadSenceUI(UIDownloadVo  vo){
		// The local path is turned into a file URL so WWW reads the bundle from disk.
		string MyARPath=@"file:///"+vo.ui.localUrl;

		// 加载资源
		WWW www=new WWW(MyARPath);
		
		yield return www;
		
		if(www.error!=null){
			ValnoniaDebug.Log("www加载出错 ："+www.error);
			www.Dispose();
			yield break;
		}
		if(www.isDone){
			AssetBundle bundle=www.assetBundle;
			
			// The bundle is unloaded with false after this instantiation, which frees the bundle
			// but keeps the assets the new object uses.
			GameObject ui=Instantiate(bundle.LoadAsset(prefabName)) as GameObject;

			// 设置ui的附属
			ui.transform.parent=uiContains.transform;
			
			ui.transform.position=Vector3.zero;
			
			ui.transform.localScale=new Vector3(1,1,1);
			
			// 卸载资源
			bundle.Unload(false);
			
			www.Dispose();
		}
		
		//释放资源
		Resources.UnloadUnusedAssets();
		
		
	}
	
}
