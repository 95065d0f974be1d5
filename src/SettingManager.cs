/*
 * Owns the shared SettingVo and keeps it in step with PlayerPrefs. InitSetting loads the stored
 * values into the object, and each toggle method flips one flag and writes it back as 0 or 1.
 * Every change then dispatches a named event so views registered through EventListener can redraw.
 * The key strings used for loading and saving must stay identical, including their spelling, or
 * stored values are lost.
 */
using UnityEngine;

public class SettingManager{
	private static SettingManager _instance;

	private SettingVo _vo;

	/// <summary>
	/// Staging values read from PlayerPrefs. They default to 1 (on, Chinese) when no key exists
	/// yet.
	/// </summary>
	private int textstate = 1;
	private int audioBgState=1;
	private int audioAllState=1;
	private int isChenese=1;

	private SettingManager(){
		_vo=new SettingVo();
		_vo.ShowText=true;
		_vo.SetChinese=true;
		_vo.SetEnglish=false;
		_vo.AudioBg=true;
		_vo.AudioAll=true;
	}
	public SettingVo Vo {
		get{return _vo;}
		set{_vo=value;}
	}

	public static SettingManager Instance{
		get{
			if(_instance==null){
				_instance=new SettingManager();
				return _instance;
			}
			return _instance;
		}
	}

	/// <summary>
	/// Call after the listeners are registered: it finishes by dispatching all four events, which
	/// is what paints the initial state.
	/// </summary>
	public void InitSetting(){
		if(PlayerPrefs.HasKey("TextState")){
			textstate = PlayerPrefs.GetInt("TextState");
		}
		if(PlayerPrefs.HasKey("AduioBg")){
			audioBgState = PlayerPrefs.GetInt("AduioBg");
		}
		if(PlayerPrefs.HasKey("AduioAll")){
			audioAllState = PlayerPrefs.GetInt("AduioAll");
		}
		if(PlayerPrefs.HasKey("LanguageState")){
			isChenese = PlayerPrefs.GetInt("LanguageState");
		}

		// Any stored value other than 0 counts as text shown.
		if(textstate==0){
			_vo.ShowText=false;
			ValnoniaDebug.Log("上次是关闭文本");
		}else{
			_vo.ShowText=true;
			ValnoniaDebug.Log("上次是打开文本");
		}

		// Only exactly 1 means Chinese; any other value selects English, and the normalized 1 or 0
		// is written back.
		if(isChenese==1){
			_vo.SetChinese=true;
			ValnoniaDebug.Log("上次选择的是中文");
			PlayerPrefs.SetInt("LanguageState",1);
		}else{
			_vo.SetChinese=false;
			ValnoniaDebug.Log("上次选择的是英文");
			PlayerPrefs.SetInt("LanguageState",0);
		}

		// A stored value other than 0 or 1 leaves the flag at its current value.
		if(audioBgState==0){
			_vo.AudioBg=false;
		}else if(audioBgState==1){
			_vo.AudioBg=true;
		}

		if(audioAllState==0){
			_vo.AudioAll=false;
		}else if(audioAllState==1){
			_vo.AudioAll=true;
		}

		EventListener.dispatchEvent("SETTING_SHOW_TEXT",new object());
		EventListener.dispatchEvent("SETTING_CHINESE",new object());
		EventListener.dispatchEvent("SETTING_AUDIO_BG",new object());
		EventListener.dispatchEvent("SETTING_ADUIO_ALL",new object());
	}

	public void ShowText(){
		if(_vo.ShowText){
			_vo.ShowText=false;
			PlayerPrefs.SetInt("TextState",0);
			ValnoniaDebug.Log("关闭文字显示!!!");
		}else{
			_vo.ShowText=true;
			PlayerPrefs.SetInt("TextState",1);
			ValnoniaDebug.Log("打开文字显示!!!");
		}
		EventListener.dispatchEvent("SETTING_SHOW_TEXT",new object());
	}

	/// <summary>
	/// Despite its name this is a toggle: each call switches between Chinese and English.
	/// </summary>
	public void SetChinese(){
		if(!_vo.SetChinese){
			_vo.SetChinese=true;
			ValnoniaDebug.Log("显示是中文!!!");
			PlayerPrefs.SetInt("LanguageState",1);
		}else{
			_vo.SetChinese=false;
			ValnoniaDebug.Log("显示英文！！！");
			PlayerPrefs.SetInt("LanguageState",0);
		}
		EventListener.dispatchEvent("SETTING_CHINESE",new object());
	}

	public void SetBgAudio(){
		if(_vo.AudioBg){
			_vo.AudioBg=false;
			PlayerPrefs.SetInt("AduioBg",0);
			ValnoniaDebug.Log("关闭背景音乐");
		}else{
			_vo.AudioBg=true;
			PlayerPrefs.SetInt("AduioBg",1);
			ValnoniaDebug.Log("打开背景音乐");
		}
		EventListener.dispatchEvent("SETTING_AUDIO_BG",new object());
	}

	public void SetAllAudio(){
		if(_vo.AudioAll){
			_vo.AudioAll=false;
			PlayerPrefs.SetInt("AduioAll",0);
			ValnoniaDebug.Log("关闭所有音频");
		}else{
			_vo.AudioAll=true;
			PlayerPrefs.SetInt("AduioAll",1);
			ValnoniaDebug.Log("打开所有音频");
		}
		EventListener.dispatchEvent("SETTING_ADUIO_ALL",new object());
	}
}
