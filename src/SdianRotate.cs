using UnityEngine;
public class SdianRotate : MonoBehaviour {
    public bool isreverse = false;
	// Use this for initialization
	void Start () {
        UIRoot root=GameTool.GetComp<UIRoot>(transform);

        Vector3 Pos =root.transform.position - transform.position;
        float arr = Vector3.Angle(Vector3.up, Pos);
        transform.localEulerAngles = isreverse? new Vector3(-arr,0,0):new Vector3(arr,0,0);
	}
	
	// Update is called once per frame
	void Update () {
       
	}
}
