/*
 * Shows the settings state as pairs of on/off GameObjects. On Start it keeps the manager's
 * SettingVo and subscribes its four redraw handlers to the manager's events. It then calls
 * InitSetting, whose dispatch draws the stored state; OnDestroy unsubscribes the same handlers.
 */
using UnityEngine;

public class SettingView : MonoBehaviour {

	public GameObject showtextTrue;
	public GameObject showtextFalse;
	public GameObject audiobgTrue;
	public GameObject audiobgFalse;
	public GameObject audioallTrue;
	public GameObject audioallFalse;
	public GameObject setenglishTrue;
	public GameObject setchineseTrue;

	private SettingVo vo;

	void Start () {
		DownloadManager.instance.ResetDat();
		vo = SettingManager.Instance.Vo;

		// Registration must happen before InitSetting below, or its initial events would reach no
		// handler and the indicators would keep their scene defaults.
		EventListener.registerEvent("SETTING_SHOW_TEXT",SetText);
		EventListener.registerEvent("SETTING_CHINESE",SetChinese);
		EventListener.registerEvent("SETTING_AUDIO_BG",SetBgAudio);
		EventListener.registerEvent("SETTING_ADUIO_ALL",SetAllAudio);

		SettingManager.Instance.InitSetting();

	}

	void OnDestroy(){
		EventListener.deleteEvent("SETTING_SHOW_TEXT", SetText);
		EventListener.deleteEvent("SETTING_CHINESE", SetChinese);
		EventListener.deleteEvent("SETTING_AUDIO_BG", SetBgAudio);
		EventListener.deleteEvent("SETTING_ADUIO_ALL", SetAllAudio);

	}

	/// <summary>
	/// Each handler ignores the event payload and activates exactly one object of its pair, based
	/// on the flag held in the shared SettingVo.
	/// </summary>
	private void SetText(object data){
		if(vo.ShowText){
			showtextTrue.SetActive(true);
			showtextFalse.SetActive(false);
		}else{
			showtextTrue.SetActive(false);
			showtextFalse.SetActive(true);
		}
	}

	private void SetChinese(object data){
		if(vo.SetChinese){
			setchineseTrue.SetActive(true);
			setenglishTrue.SetActive(false);
		}else{
			setchineseTrue.SetActive(false);
			setenglishTrue.SetActive(true);
		}
	}
	
	private void SetBgAudio(object data){
		if(vo.AudioBg){
			audiobgTrue.SetActive(true);
			audiobgFalse.SetActive(false);
		}else{
			audiobgTrue.SetActive(false);
			audiobgFalse.SetActive(true);
		}	
	}

	private void SetAllAudio(object data){
		if(vo.AudioAll){
			audioallTrue.SetActive(true);
			audioallFalse.SetActive(false);
		}else{
			audioallTrue.SetActive(false);
			audioallFalse.SetActive(true);
			
		}
	}
}
