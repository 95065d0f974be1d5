/*
 * Loads sceneName when OnClick is called or, only while m_bescape is set, when Escape is pressed.
 */
using UnityEngine;

public class LoadingScene : MonoBehaviour {
    public string sceneName;
    public bool m_bescape;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (!m_bescape)
        {
            return;
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.LoadLevel(sceneName);
        }
	}

    void OnClick()
    {
        Application.LoadLevel(sceneName);
    }
}
