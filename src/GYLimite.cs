/*
 * Keeps this object in front of the main camera. Each frame DeviatePromp.isDeviate reports whether
 * the object has strayed, and the GetLPos callback can supply limits. While it deviates, the
 * camera-space x and y are clamped to those limits, and the object eases toward the point 100
 * units out along that direction. The object then turns to face the camera.
 */
using UnityEngine;
using DG.Tweening;
public class GYLimite : MonoBehaviour {
    public bool isd = false;
    Transform CamT;
    
    public Vector3 valrotate;
    Vector3 nextPos;
    Vector3 curloPos;
    DeviatePromp dpromp;


	// Use this for initialization
	void Start () {
        dpromp = new DeviatePromp(10f, 50f);
        Camera cam = Camera.main;
        CamT = cam.transform;
	}
	
	// Update is called once per frame
	void Update ()
    {
        isd = dpromp.isDeviate(CamT, transform.position, 0, 0, GetLPos);
        curloPos = CamT.InverseTransformPoint(transform.position);
        nextPos = curloPos;
        if (isd)
        {
            nextPos.x = Mathf.Clamp(curloPos.x, -valrotate.x, valrotate.x);
            nextPos.y = Mathf.Clamp(curloPos.y, -valrotate.y, valrotate.y);
            Vector3 rotae = CamT.TransformPoint(nextPos.x, nextPos.y, 100) - CamT.position;
            // The factor deltaTime*8 is about 0.133 at 60 fps, so each frame closes roughly 13% of
            // the remaining gap.
            transform.position = Vector3.Lerp(transform.position, CamT.position + rotae.normalized * 100, Time.deltaTime * 8f);
            
        }
        transform.LookAt(CamT.position);
	}
    /// <summary>
    /// 得到校正后的偏向角
    /// </summary>
    /// <param name="data"></param>
    void GetLPos(object data)
    {
        Vector3 val = (Vector3)data;
        // Absolute values keep the clamp ranges -x..x and -y..y well ordered.
        val.x = Mathf.Abs(val.x);
        val.y = Mathf.Abs(val.y);
        val.z = Mathf.Abs(val.z);
        valrotate = val;
    }
}
