/*
 * Settings screen that toggles subtitles, subtitle language, background audio and all audio,
 * saving each choice to PlayerPrefs when it is clicked. Start reads the saved ints and maps them
 * onto bool flags. Update then redraws the on/off indicator objects from those flags every frame.
 * TextState packs visibility and language into one value: 0 means hidden, 1 shown in Chinese, 2
 * shown in English. LanguageState mirrors the language as 1 for Chinese and 0 for English, and is
 * only written while subtitles are shown.
 */
using UnityEngine;
using LitJson;
using iBoxDB.LocalServer;
using DG.Tweening;

public class SettingUI : MonoBehaviour {

	public GameObject goback,text,audioBg,allAudio;
	public GameObject CH,EN,showtextTrue,showtextFalse,audiobgTrue,audiobgFalse,audioallTrue,audioallFalse;
	public GameObject setenglishTrue,setchineseTrue;
	private bool showtext=true,setchinese=true,setenglish;
	private bool audio_bg=true,audio_all=true;
	/// <summary>
	/// Used when no key is saved yet: subtitles on in Chinese, and both audio settings on.
	/// </summary>
	private int textstate = 1;
	private int audioBgState = 1;
	private int audioAllState = 1;
	// Use this for initialization
	void Start () {
		//清空内存数据
		DownloadManager.instance.ResetDat();
		UIEventListener.Get(goback).onClick = GoToBack;
		UIEventListener.Get(text).onClick = showText;
		UIEventListener.Get(allAudio).onClick = SetAllAudio;
		UIEventListener.Get(audioBg).onClick =  SetBgAudio;
		UIEventListener.Get(CH).onClick = SetChinese;
		UIEventListener.Get(EN).onClick = SetEnglish;

		if(PlayerPrefs.HasKey("TextState"))
			textstate = PlayerPrefs.GetInt("TextState");
		if(PlayerPrefs.HasKey("AduioBg"))
			audioBgState = PlayerPrefs.GetInt("AduioBg");
		if(PlayerPrefs.HasKey("AduioAll"))
			audioAllState = PlayerPrefs.GetInt("AduioAll");

		// For TextState 0, the language flags keep their defaults, so Chinese appears selected
		// even if English was picked before subtitles were hidden.
		switch(textstate)
		{
		case(0):
			showtext = false;
			break;
		case(1):
			showtext = true;
			setchinese = true;
			setenglish = false;
			PlayerPrefs.SetInt("LanguageState",1);
			break;
		case(2):
			showtext = true;
			setchinese =false;
			setenglish = true;
			PlayerPrefs.SetInt("LanguageState",0);
			break;
		}

		switch(audioBgState)
		{
		case(0):
			audio_bg = false;
			break;
		case(1):
			audio_bg = true;
			break;
		}
		switch(audioAllState)
		{
		case(0):
			audio_all = false;
			break;
		case(1):
			audio_all = true;
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Indicators are set from the flags every frame rather than in the click handlers, so they
		// follow any flag change on the next frame.
		if(setchinese && !setenglish){
			setchineseTrue.SetActive(true);
			setenglishTrue.SetActive(false);
		}
		else if(!setchinese && setenglish){
			setchineseTrue.SetActive(false);
			setenglishTrue.SetActive(true);
		}

		if(showtext){
			showtextTrue.SetActive(true);
			showtextFalse.SetActive(false);
		}
		else{
			showtextTrue.SetActive(false);
			showtextFalse.SetActive(true);
		}

		if(audio_bg){
			audiobgTrue.SetActive(true);
			audiobgFalse.SetActive(false);
		}
		else{
			audiobgTrue.SetActive(false);
			audiobgFalse.SetActive(true);
		}

		if(audio_all){
			audioallTrue.SetActive(true);
			audioallFalse.SetActive(false);
		}
		else{
			audioallTrue.SetActive(false);
			audioallFalse.SetActive(true);
		}
	}

	public void GoToBack(GameObject button){
		SceneManager.LoadLastScene();
	}

	public void showText(GameObject button){
		// Turning subtitles back on rebuilds TextState from the current language flags; with
		// English selected it writes 2 and LanguageState 0.
		if(showtext){
			showtext = false;
			PlayerPrefs.SetInt("TextState",0);
		}
		else{
			showtext = true;
			if(setchinese && !setenglish){
				PlayerPrefs.SetInt("TextState",1);
				PlayerPrefs.SetInt("LanguageState",1);
			}
			else if(!setchinese && setenglish)
			{
				PlayerPrefs.SetInt("TextState",2);
				PlayerPrefs.SetInt("LanguageState",0);
			}
		}
	}

	public void SetChinese(GameObject button){
		// Clicking the selected language does nothing. While subtitles are off, only TextState 0
		// is rewritten, so the new language is held in memory until subtitles are turned on.
		if(!setchinese){
			setchinese = true;
			setenglish = false;
			if(showtext){
				PlayerPrefs.SetInt("TextState",1);
				PlayerPrefs.SetInt("LanguageState",1);
			}
			else
				PlayerPrefs.SetInt("TextState",0);
		}
	}

	public void SetEnglish(GameObject button){
		if(!setenglish){
			setenglish = true;
			setchinese = false;
			if(showtext){
				PlayerPrefs.SetInt("TextState",2);
				PlayerPrefs.SetInt("LanguageState",0);
			}
			else
				PlayerPrefs.SetInt("TextState",0);
		}
	}

	public void SetBgAudio(GameObject button){
		if(audio_bg){
			audio_bg = false;
			// The keys are spelled "AduioBg" and "AduioAll" here and in Start, and any other
			// reader must use the same spelling.
			PlayerPrefs.SetInt("AduioBg",0);
		}else{
			audio_bg = true;
			PlayerPrefs.SetInt("AduioBg",1);
		}
	}

	public void SetAllAudio(GameObject button){
		if(audio_all){
			audio_all = false;
			PlayerPrefs.SetInt("AduioAll",0);
		}else{
			audio_all = true;
			PlayerPrefs.SetInt("AduioAll",1);
		}
	}
}
