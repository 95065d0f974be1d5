/*
 * Holds a category name on a GameObject; Start and Update do nothing.
 */
using UnityEngine;

public class kindList : MonoBehaviour {

    public string kindName;  //分类名称
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
}
