/*
 * Offers rankScene, which loads the "5-rank" scene through MainFacade.
 */
using UnityEngine;

public class RANKBtn : MonoBehaviour {

	void Start () {
	}
	
	void Update () {
	
	}
	public void rankScene()
	{
		MainFacade.Instance.LoadScene("5-rank");
	}

}
