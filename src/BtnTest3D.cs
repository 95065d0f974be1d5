using UnityEngine;

public class BtnTest3D : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    public void onclick()
    {
        Debug.Log("3DButton onclick!");
    }
}
