/*
 * Wires the settings screen's buttons to SettingManager through UIEventListener click handlers.
 * Each handler forwards to the manager, which changes the shared state, stores it and raises an
 * event that SettingView uses to redraw.
 */
using UnityEngine;

public class SettingB : MonoBehaviour {

	public GameObject goback;
	public GameObject text;
	public GameObject audioBg;
	public GameObject allAudio;
	public GameObject CH;
	public GameObject EN;


	// Use this for initialization
	void Start () {
		UIEventListener.Get(goback).onClick=GoToBack;
		UIEventListener.Get(text).onClick=showText;
		UIEventListener.Get(allAudio).onClick=SetAllAudio;
		UIEventListener.Get(audioBg).onClick=SetBgAudio;
		UIEventListener.Get(CH).onClick=SetChinese;
		UIEventListener.Get(EN).onClick=SetEnglish;
	}

	public void GoToBack(GameObject button){
		SceneManager.LoadLastScene();
	}
	public void showText(GameObject button){
		SettingManager.Instance.ShowText();
	}
	/// <summary>
	/// SettingManager.SetChinese toggles the language, so it is called only when English is active;
	/// pressing Chinese while Chinese is already active does nothing.
	/// </summary>
	public void SetChinese(GameObject button){
		if(!SettingManager.Instance.Vo.SetChinese) SettingManager.Instance.SetChinese();
	}
	/// <summary>
	/// Uses the same toggle, called only while Chinese is active, which turns English on and leaves
	/// it on when pressed again.
	/// </summary>
	public void SetEnglish(GameObject button){
		if(SettingManager.Instance.Vo.SetChinese) SettingManager.Instance.SetChinese();
	}
	public void SetBgAudio(GameObject button){
		SettingManager.Instance.SetBgAudio();
	}
	public void SetAllAudio(GameObject button){
		SettingManager.Instance.SetAllAudio();
	}
}
