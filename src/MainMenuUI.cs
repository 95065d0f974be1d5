/*
 * Controls the main menu. Start binds click handlers for the scene, web and panel buttons, and
 * skips the store, user and private buttons when they are not assigned. Scene buttons load named
 * scenes through SceneManager. The print and store buttons open URLs taken from UIManager and
 * ConfigFile. The user and private buttons create panels from Resources under the root transform.
 * The four SetObj handlers each show a book object for two seconds.
 */
using UnityEngine;
using System.Collections;

public class MainMenuUI : MonoBehaviour {
	public GameObject taobaoMall,ar,print,setting,help,myAR,game,userBtn,privateBtn,
	book1,book2,book3,book4,obj1,obj2,obj3,obj4;
	/// <summary>
	/// Each flag is true while its book object may be shown, and false during its two-second
	/// display.
	/// </summary>
	private bool isBook1,isBook2,isBook3,isBook4;
    void Start () {
		isBook1 = true;
		isBook2 = true;
		isBook3 = true;
		isBook4 = true;
		// An unassigned or destroyed Unity object tests as false, so a missing store button gets
		// no handler.
		if(taobaoMall)
		{
			UIEventListener.Get(taobaoMall).onClick = GoTaoBaoMall;
		}
		UIEventListener.Get (ar).onClick = GoToAR;
		UIEventListener.Get (setting).onClick = SettingGame;
		UIEventListener.Get (print).onClick = GotoWebToPrint;
		UIEventListener.Get (help).onClick = HelpGame;
		UIEventListener.Get (myAR).onClick = MyAR;
		UIEventListener.Get (game).onClick = GoToGame;

		if (userBtn)
		{
			UIEventListener.Get(userBtn).onClick = OnUserBtn;
		}
		if(privateBtn)
		{
			UIEventListener.Get(privateBtn).onClick = OnPrivateBtn;
		}
    }

	void OnPrivateBtn(GameObject go)
	{
		ValnoniaDebug.Log("private");
		// The panel is created as a child of this object's topmost parent.
		Object.Instantiate(Resources.Load<GameObject>("privateTiaokuanPanel"),transform.root);
	}

	void OnUserBtn(GameObject go)
	{
		ValnoniaDebug.Log("OnUserBtn");
		Object.Instantiate(Resources.Load<GameObject>("userPanel"),transform.root);
	}

    void Update () {
		    
	}

	void GoToGame (GameObject button) {
		TalkingDataMgr.Instance.ArGame();
		SceneManager.LoadScene ("2-Main");
	}

	void GoTaoBaoMall (GameObject button) {
        Application.OpenURL(ConfigFile.Instance.taobaoMall);
	}

	void GoToAR (GameObject button) {
		SceneManager.LoadScene ("ARGame");
	}

	void SettingGame (GameObject button) {
		SceneManager.LoadScene ("Setting");
	}

	void HelpGame (GameObject button) {
		SceneManager.LoadScene ("Help");
	}

	void MyAR (GameObject button) {
		SceneManager.LoadScene("MyAR");
	}

	void GotoWebToPrint (GameObject button) {
		Application.OpenURL(UIManager.instance.printUrl);
	}

	/// <summary>
	/// Clicks within the two seconds are ignored, because isBook1 stays false until SetObj1False
	/// sets it back.
	/// </summary>
	void SetObj1 (GameObject button) {
		if (isBook1) {
			isBook1 = false;
			obj1.SetActive (true);
			StartCoroutine ("SetObj1False");
		}
	}

	void SetObj2 (GameObject button) {
		if (isBook2) {
			isBook2 = false;
			obj2.SetActive (true);
			StartCoroutine ("SetObj2False");
		}
	}

	void SetObj3 (GameObject button) {
		if (isBook3) {
			isBook3 = false;
			obj3.SetActive (true);
			StartCoroutine ("SetObj3False");
		}
	}

	void SetObj4 (GameObject button) {
		if (isBook4) {
			isBook4 = false;
			obj4.SetActive (true);
			StartCoroutine ("SetObj4False");
		}
	}

	IEnumerator SetObj1False () {
		yield return new WaitForSeconds (2);
		obj1.SetActive (false);
		isBook1 = true;
	} 

	IEnumerator SetObj2False () {
		yield return new WaitForSeconds (2);
		obj2.SetActive (false);
		isBook2 = true;
	} 

	IEnumerator SetObj3False () {
		yield return new WaitForSeconds (2);
		obj3.SetActive (false);
		isBook3 = true;
	}

	IEnumerator SetObj4False () {
		yield return new WaitForSeconds (2);
		obj4.SetActive (false);
		isBook4 = true;
	}
}
