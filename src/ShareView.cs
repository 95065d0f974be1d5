/*
 * Reacts to ShareManager's events by toggling the share panel, progress slider, photo frame and
 * camera blur from the shared ShareVo. A share request takes a photo from ShotManager and
 * JPEG-encodes it. It posts the image to a platform-specific upload URL. On success it hands the
 * resulting page URL to Demo and shares it to the chosen target. ShareManager's success or failure
 * call then raises the next event, which this view also handles.
 */
using UnityEngine;
using System.Collections;

public class ShareView : MonoBehaviour {
	
	public GameObject sharePanel;

	public GameObject uploadSlider;

	public Demo m_demo;

	public GameObject photoFrame;

	private Texture2D tex;
	
	private WWW www;
	
	private UISlider m_uploadSlider;

	private Camera camera;
	
	private BoxBlurShaderCtrl m_boxblur;

	private ShareVo vo;
	void Start () {
		EventListener.registerEvent("SHARE_SHOW",ShowShare);
		EventListener.registerEvent("SHARE_HIDE",HideShare);
		EventListener.registerEvent("SHARE_WECHAT_ZONE",WechatShareZone);
		EventListener.registerEvent("SHARE_WECHAT_FRIENT",WechatShareFriend);
		EventListener.registerEvent("SHARE_UPLOAD_FAILED",FailedUpload);
		EventListener.registerEvent("SHARE_UPLOAD_SUCCESS",SuccessUpload);
		vo=ShareManager.Instance.Vo;
		m_uploadSlider=uploadSlider.GetComponent<UISlider>();
		camera=GameObject.Find("Camera").GetComponent<Camera>();
		m_boxblur=camera.GetComponent<BoxBlurShaderCtrl>();
	}

	void OnDestroy(){
		EventListener.deleteEvent("SHARE_SHOW",ShowShare);
		EventListener.deleteEvent("SHARE_HIDE",HideShare);
		EventListener.deleteEvent("SHARE_WECHAT_ZONE",WechatShareZone);
		EventListener.deleteEvent("SHARE_WECHAT_FRIENT",WechatShareFriend);
		EventListener.deleteEvent("SHARE_UPLOAD_FAILED",FailedUpload);
		EventListener.deleteEvent("SHARE_UPLOAD_SUCCESS",SuccessUpload);
	}
	private void ShowShare(object data){
		sharePanel.SetActive(vo.SharePanelActive);
	}
	private void HideShare(object data){
		sharePanel.SetActive(vo.SharePanelActive);
	}
	/// <summary>
	/// When the client is not valid, nothing is uploaded and only a failure prompt is shown.
	/// Otherwise the upload coroutine is started before the flags set by ShareManager are applied
	/// to the UI.
	/// </summary>
	private void WechatShareZone(object data){
		if(m_demo.IsClientValid()){
			UpLoadPhp(ShareType.wechatZone);
			uploadSlider.SetActive(vo.UploadSliderActive);
			sharePanel.SetActive(vo.SharePanelActive);
			photoFrame.SetActive(vo.PhotoFrameActive);
			m_boxblur.enabled=vo.BoxblueActive;
		}else{
			PromptManager.Instance.FailedShare();
		}
	}
	private void WechatShareFriend(object data){
		if(m_demo.IsClientValid()){
			UpLoadPhp(ShareType.wechatFriend);
			uploadSlider.SetActive(vo.UploadSliderActive);
			sharePanel.SetActive(vo.SharePanelActive);
			photoFrame.SetActive(vo.PhotoFrameActive);
			m_boxblur.enabled=vo.BoxblueActive;
		}else{
			PromptManager.Instance.FailedShare();
		}
	}
	private void FailedUpload(object data){
		PromptManager.Instance.UploadPictureWarn();
		uploadSlider.SetActive(vo.UploadSliderActive);
	}
	private void SuccessUpload(object data){
		uploadSlider.SetActive(vo.UploadSliderActive);
	}
	
	/// <summary>
	/// Takes the photo synchronously, then runs the upload as a coroutine so the frame is not
	/// blocked.
	/// </summary>
	private void UpLoadPhp (ShareType n) {
		tex=ShotManager.Instance.SetPhoto();
		StartCoroutine(UploadTexture(tex,n));
	}
	
	IEnumerator UploadTexture (Texture2D tex, ShareType n) {

		ValnoniaDebug.Log("开始上传照片");
		// Encoding happens before the first yield, so it runs inside the call to StartCoroutine.
		byte[] bytes = tex.EncodeToJPG();
		yield return new WaitForEndOfFrame();
		// The upload name combines the device identifier with the screenshot number, and the page
		// URL later reuses it with ".html" added.
		string name = SystemInfo.deviceUniqueIdentifier + "_" + ScreenshotManager.ScreenShotNumber;
		ValnoniaDebug.Log(name);
		WWWForm form = new WWWForm();
		form.AddField("Name", name);
		form.AddBinaryData("post", bytes);

		// iPhone builds post to their own endpoint; every other platform uses Config.WEB_URL.
		if(Application.platform==RuntimePlatform.IPhonePlayer)
		{
			www = new WWW(Config.IOSWEB_URL, form);
		}
		else
		{
			www = new WWW(Config.WEB_URL, form);
		}
		ValnoniaDebug.Log(www.isDone);
		StartCoroutine(PostData(www,name,n));
	}
	
	IEnumerator PostData(WWW www,string name, ShareType n)
	{
		//进度条开始
		int displayProgress = 0;
		int toProgress = 0;
		toProgress = 100 ;  
		// The slider is animated independently of real progress. It rises 0.01 per frame and
		// reaches 1.0 after 100 frames, and only after that does the coroutine wait for the
		// request.
		while (displayProgress < toProgress)
		{
			displayProgress++;
			m_uploadSlider.value = displayProgress / 100f;
			yield return new WaitForEndOfFrame();
		}
		yield return www;

		if(Application.platform==RuntimePlatform.IPhonePlayer)
		{
			ValnoniaDebug.Log(Config.IOSIMAGEPATH + name + ".html");
		}
		else
		{
			ValnoniaDebug.Log(Config.IMAGEPATH+name+".html");
		}


		// A null error means the request succeeded; the page URL is set before sharing so the
		// share can use it.
		if (www.error == null)
		{
			ValnoniaDebug.Log("上传图片成功！");
			ShareManager.Instance.SuccessUpload();
			if(Application.platform==RuntimePlatform.IPhonePlayer)
			{
				Demo.SetUrl( Config.IOSIMAGEPATH + name + ".html");
			}
			else
			{
				Demo.SetUrl(Config.IMAGEPATH+name+".html");
			}
			// Only wechatFriend shares to friends; any other ShareType goes to the zone share.
			if(n==ShareType.wechatFriend){
				m_demo.ShareWeixinFriendPNG();
			}else{
				m_demo.ShareWeixinZonePNG();
			}
			
		}
		else
		{
			ShareManager.Instance.FailedUpload();
			ValnoniaDebug.Log(www.error);
		}
		// The request is disposed on both the success and failure paths.
		www.Dispose();
	}
}
