/*
 * OnEnter quits the application and OnCancel destroys the GameObject this script is attached to.
 */
using UnityEngine;

public class Quitandroid : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
       
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
        }
	}

    public void OnCancel()
    {
        Destroy(gameObject);
    }

    public void OnEnter()
    {
        Application.Quit();
    }
}
