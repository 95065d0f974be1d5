/*
 * Holds the user's settings flags, shared by SettingManager and SettingView.
 */
using UnityEngine;

public class SettingVo{
		
	public SettingVo(){}

	/// <summary>
	/// All flags default to on except English, so a new object describes Chinese with text and
	/// audio enabled.
	/// </summary>
	private bool _setEnglish;
	private bool _showText=true;
	private bool _setChinese=true;		
	private bool _audioBg=true;
	private bool _audioAll=true;		
	
	public bool ShowText {
		get{return _showText;}
		set{_showText=value;}
	}

	public bool SetChinese {
		get{return _setChinese;}
		set{_setChinese=value;}
	}

	public bool SetEnglish {
		get{return _setEnglish;}
		set{_setEnglish=value;}
	}

	public bool AudioBg {
		get{return _audioBg;}
		set{_audioBg=value;}
	}

	public bool AudioAll {
		get{return _audioAll;}
		set{_audioAll=value;}
	}
}
