/*
 * Button for one item in a type list. InitTybeButton fills its name, description, image path and
 * download state from UIManager.instance.typeAll and progressAll at [type][num]. It has to run
 * before Start, which builds the file URL from localUrl and loads the image. The progress sprite
 * is filled to one minus the item's progress, so zero fill means fully downloaded. Clicking a
 * downloaded item records its type and number in UIManager and loads the AR scene; otherwise it
 * opens the download panel for that item.
 */
using UnityEngine;
using System.Collections;

public class TypeButton : MonoBehaviour {

	public string downName;
	public UILabel m_UILabel,typeDescription;
	public string localUrl;
	public UITexture m_UITexture;
	private string path;
	SurfaceDownloadVo m_sdvo;
	VRCardPackageDownloadVo m_vrvo;
	public UISprite m_Progress;
	public int type,num;
	
	// Use this for initialization
	void Start () {
		if(Application.platform == RuntimePlatform.Android){
            path = "file:///" + localUrl;
        }else{
            path = "file:///"+localUrl;
        }
		
		StartCoroutine("LoadTexture");
		StartCoroutine("CheckResourceState");
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void InitTybeButton(){
		
		m_UILabel.text = UIManager.instance.typeAll[type][num].ch_name;
		typeDescription.text = UIManager.instance.typeAll[type][num].description;
		localUrl = UIManager.instance.typeAll[type][num].tex.localUrl;
		downName = UIManager.instance.typeAll[type][num].filename;
		m_sdvo = DownloadManager.instance.GetSurface(num,type);
		// A progress of 0.3 leaves the sprite 0.7 filled; a progress of 1 empties it, which makes
		// OnClick open the AR scene.
		m_Progress.fillAmount = 1-UIManager.instance.progressAll[type][num];

	}
	
	void OnClick()
	{
		if(m_Progress.fillAmount<=0){
			ValnoniaDebug.Log("加载新的场景");
			
			// The surface's filename, type and number are handed over before LoadScene, so the AR
			// scene can read which item was chosen.
			SurfaceSceneManage.shared().SetDataSurface(m_sdvo.filename);
			UIManager.instance.type = type;
			UIManager.instance.typeNum = num;
			SceneManager.LoadScene ("AR");
		}
		else{
			ValnoniaDebug.Log("type :"+type+"num :"+num);
			UIManager.instance.InitPanelType(type,num);
			PanelManager.instance.LoadPanel(PanelType.type);
		}
	}
	
	IEnumerator LoadTexture()
	{
		WWW www = new WWW(path);
		yield return www;
		if(www.error != null)
		{
			ValnoniaDebug.Log(www.error);
			yield break;
		}
		
		if(www.isDone)
		{
			// Each button loads its own image file once, so there is no disposal here.
			m_UITexture.mainTexture = www.texture;
			//无需dispose,应为每一个贴图jpg都是不同的，仅执行一次
		}
		
	}
	
	IEnumerator CheckResourceState() //资源下载完成时的返回状态
	{
		if (m_sdvo.DownloadCompleted) //如果资源下载完成
		{
			ValnoniaDebug.Log("m_sdvo completed");
			StartCoroutine("loadJson",false);
		}
		yield return null;
	}
	
	/// <summary>
	/// After one second, field 10 stops here. Otherwise the package's config is read once and
	/// marked loaded, so later calls skip ReadConfigFile and go straight to the card package.
	/// </summary>
	IEnumerator loadJson(bool down)
	{
		yield return new WaitForSeconds(1);
		if(m_sdvo.field == 10) {
			ValnoniaDebug.Log("typebutton");
			if(SettingManager.Instance.Vo.SetChinese)
			{
			}
		}
		else if(DownloadManager.instance.IsStateOfArcardPackegeJsonLoaded(m_sdvo))
		{
			StartDownloadVRcardPackageVo(down);
		}
		else if(DownloadManager.instance.ReadConfigFile(m_sdvo))
		{
			ValnoniaDebug.Log("加载完成");
			DownloadManager.instance.SetStateOfArcardPackegeJsonState(m_sdvo,true);
			StartDownloadVRcardPackageVo(down);
		}
	}
	
	void StartDownloadVRcardPackageVo(bool down)
	{
		m_vrvo = DownloadManager.instance.GetArcardPackage(num,type);
		if(m_vrvo==null)
		{
			ValnoniaDebug.Log("vo is empty");
			return;
		}
		// With down true, the package is queued on DownloadManager; otherwise only the progress
		// sprite is refreshed from NoIconProgress.
		if(down)
		DownloadManager.instance.AddLoad(m_vrvo,false);
		else
		if(m_Progress!=null)
		m_Progress.fillAmount = 1-m_vrvo.NoIconProgress;
	}
	
	
}
