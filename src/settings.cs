/*
 * Holds text and language settings as integers that default to 1. They are loaded from PlayerPrefs
 * in Start and written back by each setter.
 */
using UnityEngine;
using UnityEngine.UI;

public class settings : MonoBehaviour {
	public static settings instance;



	private int textstate = 1;

	private int languagestate = 1;

	void Awake()
	{
		// Each new instance replaces the shared one.
		instance = this;
	}
	void Start () {
		// Getters called before Start return the default 1, even if a saved value exists.
		GetSettingsData ();
	}

	void GetSettingsData()
	{
		if(PlayerPrefs.HasKey("TextState"))
		{
			textstate = PlayerPrefs.GetInt("TextState");
		}
		
		if(PlayerPrefs.HasKey("LanguageState"))
		{
			languagestate =  PlayerPrefs.GetInt("LanguageState");
		}
	}

	// Update is called once per frame
	void Update () {
	}

	public int GetSettingTextState()
	{

		return textstate;
	}

	public int GetSettingLanguageState()
	{

		return languagestate;
	}

	public void SetSettingTextState(int state)
	{
		textstate = state;
		PlayerPrefs.SetInt ("TextState", textstate);
	}

	public void SetSettingLanguageState(int state)
	{

		languagestate = state;
		PlayerPrefs.SetInt ("LanguageState", languagestate);

	}
}
