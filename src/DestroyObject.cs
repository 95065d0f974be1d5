using UnityEngine;

public class DestroyObject : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void DestoryThis()
    {
        GameObject.Destroy(this.transform.parent.gameObject);
    }
}
