/*
 * Moves the object up and down between its starting local height plus and minus changeNum, at
 * changeTime units per second, and turns around each time it passes a bound.
 */
using UnityEngine;

public class PostionChange : MonoBehaviour {

	public float changeNum;

	public float changeTime;

	private float maxPostionY;

	private float minPostionY;

	private bool isUp=true;

	// Use this for initialization
	void Start () {
		maxPostionY=gameObject.transform.localPosition.y+changeNum;
		minPostionY=gameObject.transform.localPosition.y-changeNum;

		ValnoniaDebug.Log(maxPostionY+" pos: "+minPostionY);
	}
	
	// Update is called once per frame
	void Update () {
		if(isUp){
			// The bound is checked before moving, so the object can overshoot a bound by one
			// frame's step before it turns.
			if(transform.localPosition.y<=maxPostionY){
				transform.Translate(Vector3.up*Time.deltaTime*changeTime);
			}else{
				isUp=false;
			}
		}else{
			if(transform.localPosition.y>=minPostionY){
				transform.Translate(Vector3.up*Time.deltaTime*changeTime*-1);
			}else{
				isUp=true;
			}
		}
	}
}
