/*
 * Switches to the scene at the given build index when GoToNextScene is called.
 */
using UnityEngine;


public class MainManage : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void GoToNextScene(int n)
	{
		Application.LoadLevel (n);
	}
}
