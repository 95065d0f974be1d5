/*
 * Connects the back, previous and next buttons of a help screen: back calls
 * SceneManager.LoadLastScene, and the other two forward to HelpManager.Instance's PreviousTex and
 * NextTex.
 */
using UnityEngine;

public class HelpB : MonoBehaviour {


    public GameObject back;
    public GameObject previous;

    public GameObject next;

	// Use this for initialization
	void Start ()
    {
        UIEventListener.Get(back).onClick = GoToBack;
        UIEventListener.Get(previous).onClick = PreviousTex;
        UIEventListener.Get(next).onClick = NextTex;
	}
	
	// Update is called once per frame
	void Update () 
    {
	    
	}

    private void GoToBack(GameObject button)
    {
        SceneManager.LoadLastScene();
    }


    private void PreviousTex(GameObject button)
    {
        HelpManager.Instance.PreviousTex();
    }



    private void NextTex(GameObject button)
    {
        HelpManager.Instance.NextTex();
    }
}
