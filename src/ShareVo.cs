/*
 * Plain state for the share flow. ShareManager writes the flags and ShareView reads them to show
 * or hide its UI pieces; all flags start false.
 */
using UnityEngine;

public class ShareVo
{
		
	public ShareVo ()
	{
	}
	
	private string _uploadError;
	private bool _uploadSliderActive;
	private bool _sharePanelActive;
	private bool _photoFrameActive;
	private bool _boxblurActive;
	private bool _failedWarnActive;

	public string UploadError{
		get{return _uploadError;}
		set{_uploadError=value;}
	}

	public bool UploadSliderActive
	{
		get{return _uploadSliderActive;}
		set{_uploadSliderActive=value;}
	}

	public bool SharePanelActive
	{
		get{return _sharePanelActive;}
		set{_sharePanelActive=value;}
	}

	public bool PhotoFrameActive
	{
		get{return _photoFrameActive;}
		set{_photoFrameActive=value;}
	}

	/// <summary>
	/// Controls whether the camera's BoxBlurShaderCtrl component is enabled.
	/// </summary>
	public bool BoxblueActive
	{
		get{return _boxblurActive;}
		set{_boxblurActive=value;}
	}

	public bool FailedWarnActive
	{
		get{return _failedWarnActive;}
		set{_failedWarnActive=value;}
	}
}
