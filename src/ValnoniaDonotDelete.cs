/*
 * Keeps its GameObject alive across scene loads from Start onward.
 */
using UnityEngine;

public class ValnoniaDonotDelete : MonoBehaviour {

	// Use this for initialization
	void Start () {
        DontDestroyOnLoad(gameObject);
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
