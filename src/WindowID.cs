/*
 * A MonoBehaviour whose Start and Update do nothing; it holds no state.
 */
using UnityEngine;

public class WindowID : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
