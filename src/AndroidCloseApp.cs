/*
 * Exits on a second Escape press while the quit prompt is showing; the first press only shows the
 * prompt.
 */
using UnityEngine;

public class AndroidCloseApp : MonoBehaviour {

	public GameObject m_quit;

	bool m_bstart;
	float m_Oncetime;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (m_bstart)
			{
			float fCurTime = Time.time;

			// Prompt hides after three seconds, e.g. first press at 10.0 hides it once time passes
			// 13.0.
			if (fCurTime - m_Oncetime > 3.0f)
				{
				m_bstart = false;
				m_quit.SetActive (false);
				}
			}

		if (Input.GetKeyDown(KeyCode.Escape))
		{

			ValnoniaDebug.Log ("escape");
			if (!m_bstart)
			{
				m_Oncetime = Time.time;
				m_bstart = true;
				m_quit.SetActive (true);
			}
			else
			{
				ValnoniaDebug.Log ("quit");
				Application.Quit();
			}
				
		}
	}
}
