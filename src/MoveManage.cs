/*
 * Counts pieces placed on their targets and dispatches GAME_START one second after start, then
 * GAME_OVER once the count reaches Resultnum.
 */
using UnityEngine;
using System.Collections;

public class MoveManage : MonoBehaviour {

	[SerializeField]
	public int Resultnum;

	private int curnum;

	// Use this for initialization
	void Start () {
		StartCoroutine (startgame ());
	}

	IEnumerator startgame(){
		yield return new WaitForSeconds (1);
		EventListener.dispatchEvent ("GAME_START", new object ());
		yield return 0;
	}

	public void AddResult(){
		ValnoniaDebug.Log ("add result");
		curnum++;
		ValnoniaDebug.Log (curnum + " " + Resultnum);
		// With Resultnum 3, the third call dispatches GAME_OVER, and any later call dispatches it
		// again.
		if (curnum >= Resultnum) {
			ValnoniaDebug.Log ("done");
			EventListener.dispatchEvent ("GAME_OVER", new object ());
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
