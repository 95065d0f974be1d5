/*
 * Loads the MyAR_Grid asset bundle from the UI/Public folder under persistentDataPath and places
 * an instance of its kind prefab under AAA. A load error is logged and stops the coroutine.
 */
using UnityEngine;
using System.Collections;

public class TestMyar : MonoBehaviour {
	
	private string MyARPath;
	
	/// <summary>
	/// AAA.
	/// </summary>
	public GameObject AAA;
	
	void Start () {
		
		MyARPath = "file:///" + Application.persistentDataPath + "/UI/Public/"+ "MyAR_Grid" + ".assetbundle"; 
		StartCoroutine(LoadKind());
	}
	
	void Update () {
		
	}
	
	IEnumerator LoadKind(){
		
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
			
			GameObject ui=Instantiate(bundle.LoadAsset("kind")) as GameObject;
			ui.transform.position=Vector3.zero;
			// Assigning parent keeps the world position of zero, so only the scale is reset
			// relative to AAA.
			ui.transform.parent=AAA.transform;
			ui.transform.localScale=new Vector3(1,1,1);
			ValnoniaDebug.Log ("kind is done");
			
			
			// 卸载资源
			bundle.Unload(false);
			www.Dispose();
		}
	}
}
