using UnityEngine;
using System.Collections;

/// <summary>
/// Shot view.
/// </summary>
public class ShotView : MonoBehaviour {

	/// <summary>
	/// The bottom mask.
	/// </summary>
	public GameObject bottomMask;

	/// <summary>
	/// The main UI.
	/// </summary>
	public GameObject mainUI;

	/// <summary>
	/// The photo U.
	/// </summary>
	public GameObject PhotoUI;

	/// <summary>
	/// The photo frame.
	/// </summary>
	public GameObject photoFrame;
	/// <summary>
	/// The m_tex.
	/// </summary>
	public UITexture m_tex;
	/// <summary>
	/// The camera.
	/// </summary>
	private Camera camera;

	/// <summary>
	/// The m_boxblur.
	/// </summary>
	private BoxBlurShaderCtrl m_boxblur;

	/// <summary>
	/// The tex.
	/// </summary>
	private Texture2D tex;

	/// <summary>
	/// The vo.
	/// </summary>
	private ShotVo vo;

	/// <summary>
	/// Registers the shot events and finds the camera.
	/// </summary>
	void Start () {
		EventListener.registerEvent("CAMERA_SHOT",new EventListener.Callback(shot));
		EventListener.registerEvent("CLOSE_CAMERA_SHOT",new EventListener.Callback(CloseShot));
		
		EventListener.registerEvent("INIT_CAMERA_SHOT",new EventListener.Callback(SetView));
		EventListener.registerEvent("END_CAMERA_SHOT",new EventListener.Callback(SetView));
		EventListener.registerEvent("CLOSE_CAMERA_SHOT",new EventListener.Callback(SetView));
		
		camera = GameObject.Find ("Camera").GetComponent<Camera>();
		m_boxblur=camera.GetComponent<BoxBlurShaderCtrl> ();
		
		vo = ShotManager.Instance.Vo;
	}
		
	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	void OnDestroy(){
		EventListener.deleteEvent("CAMERA_SHOT",new EventListener.Callback(shot));
		EventListener.deleteEvent("CLOSE_CAMERA_SHOT",new EventListener.Callback(CloseShot));
		
		EventListener.deleteEvent("INIT_CAMERA_SHOT",new EventListener.Callback(SetView));
		EventListener.deleteEvent("END_CAMERA_SHOT",new EventListener.Callback(SetView));
		EventListener.deleteEvent("CLOSE_CAMERA_SHOT",new EventListener.Callback(SetView));
	}

	/// <summary>
	/// Sets the view.
	/// </summary>
	/// <param name="data">Data.</param>
	private void SetView(object data){
		if(bottomMask!=null){
			bottomMask.SetActive(vo.BottomMaskActive);
		}
		
		if(mainUI!=null){
			mainUI.SetActive(vo.MainUIActive);
		}
		
		if(PhotoUI!=null){
			PhotoUI.SetActive(vo.PhotoUIActive);
		}
		if(photoFrame!=null){
			ValnoniaDebug.Log(vo.PhotoFrameActive);
			photoFrame.SetActive(vo.PhotoFrameActive);
			Transform t=this.transform.Find("openShare");
			if(t!=null){
				ValnoniaDebug.Log("find");
				t.gameObject.SetActive(false);
			}
		}

	}

	/// <summary>
	/// Shot the specified data.
	/// </summary>
	/// <param name="data">Data.</param>
	private void shot(object data){

		ValnoniaDebug.Log("开始拍照!");
		SetView(new object());
		string title="ARGame";
		string date = System.DateTime.Now.ToString("dd-MM-yy");
		
		StartCoroutine(UpdateScreenShot(title,date));
	}
	
	/// <summary>
	/// 调用摄像机拍照
	/// filename为拍摄图片的名称
	/// </summary>
	/// <returns>The screen shot.</returns>
	/// <param name="filename">Filename.</param>
	/// <param name="date">Date.</param>
	IEnumerator UpdateScreenShot (string filename,string date) {
		yield return new WaitForEndOfFrame();
		
	
		
		ScreenshotManager.ScreenShotNumber++;
		string screenshotFilename = filename+"_" +ScreenshotManager.ScreenShotNumber+"_"+date+ ".jpg";
		
		ValnoniaDebug.Log("Save screenshot "+screenshotFilename);
		
		if(Application.platform == RuntimePlatform.Android)
		{
			string path=Application.persistentDataPath+ "/"  + screenshotFilename;
			ShowShotImageNGUI(path);
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			string path=Application.persistentDataPath+ "/"  + screenshotFilename;
			ShowShotImageNGUI(path);
		}
		else
		{
			string path="D:/"+screenshotFilename;
			if(Application.platform==RuntimePlatform.OSXEditor){
				path=Application.dataPath+screenshotFilename;
			}
			
			ShowShotImageNGUI(path);
		}
		yield return 0;
	}
	
	
	
	/// <summary>
	/// Shows the shot image ngui.
	/// </summary>
	/// <param name="Path">Path.</param>
	private void ShowShotImageNGUI(string Path)
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			tex=ScreenshotManager.CaptureCamera(Path);
			ValnoniaDebug.Log("tex");
			Demo.SetImagePath(Path);
			
			StartCoroutine(UpdateNGUI(tex));
			ValnoniaDebug.Log("up");
			
			AnOtherFeaturesPreview.instance.helloWorldTexture = tex;
			
			AnOtherFeaturesPreview.instance.SaveToGalalry();
			
		}
		else
		{
			StartCoroutine(ScreenshotManager.Save(Path, "Misabex", false));
			
			tex=ScreenshotManager.CaptureCamera(Path);
			
			Demo.SetImagePath(Path);
			
			StartCoroutine(UpdateNGUI(tex));
		}
	}

	/// <summary>
	/// Updates the ngui.
	/// </summary>
	/// <returns>The ngui.</returns>
	/// <param name="tex">Tex.</param>
	IEnumerator UpdateNGUI(Texture2D tex){
		yield return new WaitForSeconds(0f);
		ShotManager.Instance.EndShot(tex);

		PromptManager.Instance.SuccessPhoto();
		
		ValnoniaDebug.Log("拍照完成");
		m_tex.mainTexture=tex;
		
		m_boxblur.enabled = true;
	}

	/// <summary>
	/// Close the shot.
	/// </summary>
	/// <param name="data">Data.</param>
	private void CloseShot(object data){
		SetView(new object());
		
		m_boxblur.enabled = false;
	}
}
