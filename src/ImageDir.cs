/*
 * Keeps this object facing the same way as the camera. While the camera looks within 90 degrees of
 * the object's starting direction from the origin, the object slides along that direction.
 */
using UnityEngine;

public class ImageDir : MonoBehaviour {
	public Transform CAM;
	public Transform m_transform;
	public Transform canvas;
	public float dis;
	public Vector3 vecnor;
	// Use this for initialization
	void Start () {
		CAM = Camera.main.transform;
		m_transform = transform;
		canvas = m_transform.root;
		vecnor = m_transform.position.normalized;
		dis = Vector3.Distance(canvas.position, Vector3.zero);
	}

	// Update is called once per frame
	void Update () {
		m_transform.forward = CAM.forward;
		if (Vector3.Dot(CAM.forward, vecnor) >= 0)
		{
			float sin = Mathf.Sin(Vector3.Angle(vecnor, CAM.forward) * Mathf.Deg2Rad);
			// Keeps the distance dis from the camera's forward line through the origin. At 30
			// degrees sin is 0.5, so with dis 10 the object sits 20 units out.
			m_transform.position = sin == 0 ? CAM.forward * dis: dis / sin * vecnor;
		}
	}
}
