using UnityEngine;

/// <summary>
/// MonoBehaviour with a private Transform point; Start and Update do nothing.
/// </summary>
public class GuidTCube : MonoBehaviour {
    private Transform point;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
