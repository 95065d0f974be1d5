/*
 * Holds the sharing flow's UI state in one ShareVo and announces each transition through
 * EventListener. Each method first sets the relevant flags and then dispatches its event.
 * ShareView reads the flags when it handles that event, so the order of these two steps matters.
 */
using UnityEngine;
public class ShareManager{
		
	private static ShareManager _instance;
	private ShareVo _vo;
	private static object obj=new object();
	
	private ShareManager(){
		_vo=new ShareVo();
	}
	
	public ShareVo Vo {
		get{return _vo;}
		set{_vo=value;}
	}
	
	public static ShareManager Instance{
		get{
			// Double-checked locking: the outer test skips the lock once the instance exists, and
			// the inner test stops two threads that both passed the outer test from each creating
			// one.
			if(_instance==null){
				lock(obj)
				{
					if(_instance==null)
					{
						_instance=new ShareManager();
						return _instance;
					}
				}
			}
			return _instance;
		}
	}

	public void ShowShare(){
		_vo.SharePanelActive=true;
		EventListener.dispatchEvent("SHARE_SHOW",new object());
	}

	public void HideShare(){
		_vo.SharePanelActive=false;
		EventListener.dispatchEvent("SHARE_HIDE",new object());
	}

	/// <summary>
	/// Starting a share shows the upload progress bar and hides the panel, the photo frame and the
	/// blur effect. The friend variant below sets the same flags and differs only in its event.
	/// </summary>
	public void WechatShareZone(){
		_vo.UploadSliderActive=true;
		_vo.SharePanelActive=false;
		_vo.PhotoFrameActive=false;
		_vo.BoxblueActive=false;
		EventListener.dispatchEvent("SHARE_WECHAT_ZONE",new object());
	}

	public void WechatShareFriend(){
		_vo.UploadSliderActive=true;
		_vo.SharePanelActive=false;
		_vo.PhotoFrameActive=false;
		_vo.BoxblueActive=false;
		EventListener.dispatchEvent("SHARE_WECHAT_FRIENT",new object());
	}

	/// <summary>
	/// UploadError receives a user-facing message saying that the photo upload failed and asking
	/// the user to check the connection and retry.
	/// </summary>
	public void FailedUpload(){
		_vo.UploadSliderActive=false;
		_vo.FailedWarnActive=true;
		_vo.UploadError="照片上传失败，请检查网络连接，并重新上传";
		_vo.BoxblueActive=false;
		EventListener.dispatchEvent("SHARE_UPLOAD_FAILED",new object());
	}

	public void SuccessUpload(){
		_vo.UploadSliderActive=false;
		_vo.FailedWarnActive=false;
		_vo.UploadError=string.Empty;
		EventListener.dispatchEvent("SHARE_UPLOAD_SUCCESS",new object());
	}



}
