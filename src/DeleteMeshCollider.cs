using UnityEngine;

public class DeleteMeshCollider : MonoBehaviour {

	// Use this for initialization
	void Start () {
        if (transform.GetComponent<MeshCollider>() != null)
        {
            transform.GetComponent<MeshCollider>().enabled = false;
        }
	}
	
	// Update is called once per frame
    void Update()
    {
        if (transform.GetComponent<MeshCollider>() != null && transform.GetComponent<MeshCollider>().enabled)
        {
            transform.GetComponent<MeshCollider>().enabled = false;
        }
    }
}
