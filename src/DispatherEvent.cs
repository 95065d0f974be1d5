/*
 * ShoutEvent logs a line and dispatches "RESOURCE_PLAY_SHOUT" through EventListener, sending a
 * ShoutOBJ with num 0 and bplay true.
 */
using UnityEngine;

public class DispatherEvent : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public  void ShoutEvent(Object data)
    {
        ValnoniaDebug.Log("animation");
        ShoutOBJ ss;
        ss.num = 0;
        ss.bplay = true;
        EventListener.dispatchEvent("RESOURCE_PLAY_SHOUT", ss);
    }
}
