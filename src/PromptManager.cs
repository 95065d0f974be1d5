using UnityEngine;

/// <summary>
/// Prompt manager.
/// 调用提示的方法统一使用以下方式：
/// 
/// PromptManager.Instance.OpenCameraAuthority();
/// </summary>
public class PromptManager{

	/// <summary>
	/// The instance.
	/// </summary>
	private static PromptManager _instance;
	
	/// <summary>
	/// The vo.
	/// </summary>
	private PromptVo _vo;

	/// <summary>
	/// Prevents a default instance of the <see cref="PromptManager"/> class from being created.
	/// </summary>
	private PromptManager()
	{
		_vo=new PromptVo();
	}
	
	/// <summary>
	/// Gets or sets the vo.
	/// </summary>
	/// <value>The vo.</value>
	public PromptVo Vo
	{
		get {return _vo;}
		set {_vo = value;}
	}

	/// <summary>
	/// Gets the instance.
	/// </summary>
	/// <value>The instance.</value>
	public static  PromptManager Instance
	{
		
		get
		{
			if(_instance==null)
			{
				_instance=new PromptManager();
				return _instance;
			}
			else	
			{
				return _instance;
			}
		}
	}

	/// <summary>
	/// 摄像头权限.
	/// </summary>
	public void OpenCameraAuthority(){
		
		_vo.Prompt="请打开摄像头访问权限";
				ValnoniaDebug.Log("请允许打开摄像头权限");
		EventListener.dispatchEvent("GAME_PROMPT",new object());
	}
	
	/// <summary>
	/// 网络.
	/// </summary>
	public void NoInternetWarn(){
		
		_vo.Prompt="没有网络，请检查网络设置！";
			ValnoniaDebug.Log("没有网络");
		EventListener.dispatchEvent("GAME_PROMPT",new object());
	}
	
	/// <summary>
	/// 服务器警告
	/// </summary>
	public void ServerWarn(){
		
		_vo.Prompt="服务器出错！";
				ValnoniaDebug.Log("服务器出错");
		EventListener.dispatchEvent("GAME_PROMPT",new object());
	}

	/// <summary>
	/// 上传图片
	/// </summary>
	public void UploadPictureWarn(){
		
		_vo.Prompt="上传图片失败，请检查网络！";
				ValnoniaDebug.Log("上传图片失败");
		EventListener.dispatchEvent("GAME_PROMPT",new object());
	}

	/// <summary>
	/// 双面识别图
	/// </summary>
	public void DoubleFace(){
		_vo.Prompt = "该系列识别图双面都可以识别！";
		EventListener.dispatchEvent("GAME_PROMPT",new object());
	}

	public void FindFace(){
		_vo.Prompt = "加载成功！";
		EventListener.dispatchEvent("GAME_PROMPT",new object());
	}
	/// <summary>
	/// Bad the signal.
	/// </summary>
	public void BadSignal()
	{
		_vo.Prompt="网络信号不好，无法启动！";
		
		ValnoniaDebug.Log("信号不好");
		EventListener.dispatchEvent("GAME_PROMPT",new object());
	}

	public void SuccessDownModel(){
		_vo.Prompt="成功下载书本所有资源";
		EventListener.dispatchEvent("GAME_PROMPT",new object());
	}

	public void SuccessPhoto(){
		_vo.Prompt="成功保存图片到相册";
		EventListener.dispatchEvent("GAME_PROMPT",new object());
	}
	public void FailedShare(){
		_vo.Prompt="没有安装微信，分享失败";
		
		EventListener.dispatchEvent("GAME_PROMPT",new object());
	}
}
