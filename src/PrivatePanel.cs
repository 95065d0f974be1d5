/*
 * Handles a consent panel's two buttons. Quit exits the app. Accept saves "enterApp" as "true" in
 * PlayerPrefs, sets both ConfigFile flags and destroys the panel object.
 */
using UnityEngine;

public class PrivatePanel : MonoBehaviour {
    public GameObject quitBtn;
    public GameObject sureBtn;
	// Use this for initialization
	void Start () {
        UIEventListener.Get(quitBtn).onClick = OnQuitBtn;
        UIEventListener.Get(sureBtn).onClick = OnSureBtn;
    }

    void OnQuitBtn(GameObject button)
    {
        Application.Quit();
    }
    void OnSureBtn(GameObject button)
    {
        PlayerPrefs.SetString("enterApp", "true");
        ConfigFile.EnterAppPlayerPrefs = "true";
        ConfigFile.EnterApp = true;
        Destroy(this.gameObject);
    }
}
