/*
 * Model view screen. On Start it closes the loading screen and binds the back button to return to
 * the previous scene.
 */
using UnityEngine;

public class ModelViewUI : MonoBehaviour {

	public GameObject goback;

	void Start () {
		UIEventListener.Get (goback).onClick = GoToBack;
		LoadingManager.Instance.CloseLoadSence ();
	}

	void Update () {
	
	}

	public void GoToBack (GameObject button) {
        SceneManager.LoadLastScene();
	}
}
