/*
 * On Android, checks every frame for the back key, reported as Escape, and calls
 * SceneManager.LoadLastScene when it is pressed.
 */
using UnityEngine;


public class GobackAndroid : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            ValnoniaDebug.Log("一已经点击了返回键");
            SceneManager.LoadLastScene();
        }
	}

 

}
