/*
 * Shows the start panel on GAME_START and the end panel on GAME_OVER, hiding the other panel each
 * time. The handlers are registered in Start and removed in OnDestroy.
 */
using UnityEngine;
using System.Collections;

public class UImanage : MonoBehaviour {

	[SerializeField]
	public GameObject m_Start;
	public GameObject m_End;

	// Use this for initialization
	void Start () {
		ValnoniaDebug.Log ("Start");
		// Registering here means this object must have started before MoveManage dispatches, which
		// happens after its one-second delay.
		EventListener.registerEvent ("GAME_START", new EventListener.Callback (GameStart));
		EventListener.registerEvent ("GAME_OVER", new EventListener.Callback (GameEnd));
	}

	void OnDestroy(){
		EventListener.deleteEvent ("GAME_START", new EventListener.Callback (GameStart));
		EventListener.deleteEvent ("GAME_OVER", new EventListener.Callback (GameEnd));
	}

	public void DisableUI(){
		m_Start.SetActive (false);
		m_End.SetActive (false);
	}

	void GameStart(object data){
		ValnoniaDebug.Log ("GameStart");
		m_Start.SetActive (true);
		m_End.SetActive (false);
	}

	/// <summary>
	/// When run as a coroutine, hides both panels three seconds later.
	/// </summary>
	IEnumerator DisActiveStartUI(){
		yield return new WaitForSeconds (3);
		m_Start.SetActive (false);
		m_End.SetActive (false);
	}

	void GameEnd(object data){
		ValnoniaDebug.Log ("GameEnd");
		m_Start.SetActive (false);
		m_End.SetActive (true);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
