/*
 * A drop target: pieces of equal type snap to it, and b_input marks it taken.
 */
using UnityEngine;

public class TargetModel : MonoBehaviour {

	[SerializeField]
	public int type;//0红色模型，1绿色模型

	public bool b_input;

	// Use this for initialization
	void Start () {
	
	}

	public int GetTargetType(){
		return type;
	}

	// Update is called once per frame
	void Update () {
	
	}
}
