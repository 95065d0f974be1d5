/*
 * A shared instance, created on first access, that keeps the camera shot screens in step.
 * InitShot, Shot, EndShot and CloseShot each write one fixed set of visibility flags into the
 * shared ShotVo and then dispatch their own event, so listeners can read those flags. EndShot also
 * stores the captured texture, which SetPhoto returns later.
 */
using UnityEngine;

public class ShotManager{

	private static ShotManager _instance;
	
	private ShotVo _vo;
	
	private ShotManager()
	{
		_vo=new ShotVo();
	}
	
	public ShotVo Vo
	{
		get {return _vo;}
		set {_vo = value;}
	}
	
	public static  ShotManager Instance
	{
		
		get
		{
			if(_instance==null)
			{
				_instance=new ShotManager();
				return _instance;
			}
			else	
			{
				return _instance;
			}
		}
	}


	public void InitShot()
	{
		_vo.MainUIActive=true;
		_vo.PhotoUIActive=false;
		_vo.BottomMaskActive=true;
		_vo.PhotoFrameActive=false;
		
		EventListener.dispatchEvent("INIT_CAMERA_SHOT",new object());
	}
	
	public void Shot(){

		_vo.MainUIActive=false;
		_vo.PhotoUIActive=true;
		_vo.BottomMaskActive=false;
		_vo.PhotoFrameActive=false;
		
		EventListener.dispatchEvent("CAMERA_SHOT",new object());
	}
	
	public void EndShot(Texture2D tex)
	{
		
		_vo.MainUIActive=true;
		_vo.PhotoUIActive=false;
		_vo.BottomMaskActive=true;
		// Only EndShot turns the photo frame on, so that the captured picture is shown.
		_vo.PhotoFrameActive=true;
		_vo.Tex=tex;
		
		EventListener.dispatchEvent("END_CAMERA_SHOT",new object());
	}
	
	public void CloseShot(){
		_vo.MainUIActive=true;
		_vo.PhotoUIActive=false;
		_vo.BottomMaskActive=true;
		_vo.PhotoFrameActive=false;
		
		EventListener.dispatchEvent("CLOSE_CAMERA_SHOT",new object());
	}
	
	
	public Texture2D SetPhoto(){
		
		return _vo.Tex;
	}
}
