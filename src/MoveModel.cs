/*
 * Drags a piece across the world plane y = 0, snaps it onto a free target of the same type, then
 * reports the placement to MoveManage. Update handles the press-and-hold pick-up, the drag and the
 * release, while the trigger callbacks record a matching target for the release to use. When a
 * piece is dropped on its target, its rest position and rotation become the target's, the target
 * is marked taken, and the parent's AddResult is called. The static NoRay is shared by all pieces,
 * so only one piece can be held at a time.
 */
using UnityEngine;
using System.Collections;
using LitJson;


//挂在3dmodel上面
public class MoveModel : MonoBehaviour {

	[SerializeField]
	public int type;//0红色模型，1绿色模型

	public ParticleSystem Glow;

	private ParticleSystem GlowInstan;

	/// <summary>
	/// LateUpdate multiplies the starting scale by distance / 10, so 10 keeps the original size and
	/// 12 while held enlarges it by 20%.
	/// </summary>
	private float distance = 10f;

	/// <summary>
	/// Offset between the plane point under the touch and the piece's position at pick-up, so the
	/// piece doesn't jump to the touch point.
	/// </summary>
	private Vector3 v3 = Vector3.zero;
	private bool m_canmove = true;

	private Vector3 oldposition = Vector3.zero;
	private Quaternion oldrotation = new Quaternion(0, 0, 0, 0);

	private Vector3 newposition = Vector3.zero;
	private Vector3 rightposition = Vector3.zero;
	private Vector3 oldscale;
	private Camera m_arcamera;

	/// <summary>
	/// Seconds a press must stay on this piece before it is picked up; AllTime accumulates toward
	/// it.
	/// </summary>
	private float perTime = 0.18f;

	private bool RorW;
	private bool isgetmodel;

	/// <summary>
	/// Set when any piece is picked up, which stops other pieces from starting a pick-up until the
	/// release clears it.
	/// </summary>
	private static bool NoRay = false;
	private float width;
	private float height;

	private float AllTime;

	private int currenttargettype;

	private TargetModel MTm;

	private Quaternion rightrotation = new Quaternion(0, 0, 0, 0);

	private Quaternion tempRotation;

	private float temptime;

	private MoveManage mm;

	// Use this for initialization
	void Start () {

		if (Glow != null) {
			GlowInstan = Instantiate (Glow) as ParticleSystem;
			GlowInstan.transform.parent = this.transform;
			GlowInstan.transform.position = this.transform.position + new Vector3 (0, 0.3f, 0);
			GlowInstan.Play ();
		}
		oldscale = this.transform.localScale;
		GameObject tempcamera = GameObject.Find("Camera");
		if (tempcamera != null)
		{
			m_arcamera = tempcamera.GetComponent<Camera> ();
		}

		width = Screen.width;
		height = Screen.height;
		oldposition = this.transform.localPosition;
		ValnoniaDebug.Log (this.transform.parent.gameObject);
	}

	public void SetMoveAble(bool b)
	{
		m_canmove = b;
	}

	// Update is called once per frame
	void Update () {
		//物体逐渐复原
		if (!isgetmodel) {
			// A piece that isn't held eases back toward oldposition at a rate of deltaTime*5 per
			// frame and snaps exactly into place once it is within 0.01 units.
			if (this.transform.localPosition != oldposition) {
				this.transform.localPosition = Vector3.Lerp (this.transform.localPosition, oldposition, Time.deltaTime * 5);
			}
			if (Vector3.Distance (this.transform.localPosition, oldposition) < 0.01f) {
				this.transform.localPosition = oldposition;
			}
		}
		//物体不可移动
		if (!m_canmove) {
			// Placed pieces still run the easing above but take no input after this point.
			return;
		}

		if (Input.GetMouseButton (0)) {//鼠标点击
			if (!NoRay) {
				Vector3 ScreenPos = new Vector3 (0, 0, 0);
				ScreenPos = Input.mousePosition;
				ScreenPos = ClampVector (ScreenPos);
				Ray ray = m_arcamera.ScreenPointToRay (ScreenPos);
				Vector3 WorldPos = CalPlaneLineIntersectPoint (new Vector3 (0, -1, 0), new Vector3 (0, 0, 0), ray.direction, ray.origin);
				RaycastHit hit;
				if (Physics.Raycast (ray, out hit)) {
					if (hit.transform.gameObject.tag == "animation") {
						// Only the piece the ray hits first may respond, so a covered piece
						// ignores the press.
						if (hit.transform.gameObject != this.gameObject) {//防止遮挡不可操作
							return;
						}
						if (!isgetmodel) {
							AllTime += Time.deltaTime;
							// At 60 fps, with perTime 0.18, the pick-up happens on about the 11th
							// held frame.
							if (AllTime > perTime) {
								NoRay = true;
								isgetmodel = true;//抓起
								v3 = WorldPos - hit.transform.localPosition;

								// Enlarges the held piece; the release lowers distance again.
								distance += 2;
								tempRotation = this.transform.localRotation;

							}
						}
					}
				} else {
					AllTime = 0;
				}
			}else{
				AllTime = 0;
			}

		}
		///鼠标抬起
		if (Input.GetMouseButtonUp (0)) {
			NoRay = false;
			//判断是不是放到了正确位置
			if (RorW) {//在正确的位置放下
				// The rest position becomes the target's, so the easing above holds the piece
				// there.
				oldposition = rightposition;
				this.transform.localPosition = rightposition;
				oldrotation = rightrotation;
				StartCoroutine (RotationTing ());
				m_canmove = false;
				if(MTm!=null){
					// Marks the target taken, so the trigger checks of other pieces skip it.
					MTm.b_input = true;
				}
				if(GlowInstan!=null){
					GlowInstan.Stop();
				}
				// AddResult is only reached when the direct parent carries MoveManage.
				mm = this.transform.parent.gameObject.GetComponent<MoveManage>();
				if(mm != null){
					mm.AddResult();
				}
			}
			ValnoniaDebug.Log ("mouse up");
			// Only a held piece had distance raised, so only a held piece lowers it.
			if (isgetmodel) {
				distance -= 2;
			}
			isgetmodel = false;//放下
			AllTime = 0;
		}
		//模型被抓起
		if (isgetmodel) {
			Vector3 ScreenPos = new Vector3 (0, 0, 0);
			ScreenPos = Input.mousePosition;
			ScreenPos = ClampVector (ScreenPos);
			Ray ray = m_arcamera.ScreenPointToRay (ScreenPos);
			Vector3 WorldPos = CalPlaneLineIntersectPoint (new Vector3 (0, -1, 0), new Vector3 (0, 0, 0), ray.direction, ray.origin);
			this.transform.localPosition = WorldPos-v3;
		}
	}

	/// <summary>
	/// Compares the distance between the two old points with the distance between the two new ones,
	/// and returns true when the new pair is farther apart.
	/// </summary>
	private bool isEnlarge(Vector2 oP1, Vector2 oP2, Vector2 nP1, Vector2 nP2){
		float oLength = Mathf.Sqrt((oP1.x - oP2.x) * (oP1.x - oP2.x) + (oP1.y - oP2.y) * (oP1.y - oP2.y));
		float nLength = Mathf.Sqrt((nP1.x - nP2.x) * (nP1.x - nP2.x) + (nP1.y - nP2.y) * (nP1.y - nP2.y));
		if(oLength < nLength){
			return true;
		}
		return false;
	}

	//输入判断
	private Vector3 ClampVector(Vector3 vec){
		float minx = width / 8;
		float maxx = width - width / 8;
		float miny = height / 6;
		float maxy = height - height / 6;
		Vector3 returnvec;
		returnvec = new Vector3 (Mathf.Clamp (vec.x, minx, maxx), Mathf.Clamp (vec.y, miny, maxy),vec.z);
		return returnvec;
	}

	//计算射线与平面的交点
	private Vector3 CalPlaneLineIntersectPoint(Vector3 planeVector, Vector3 planePoint, Vector3 lineVector, Vector3 linePoint)
	{
		// Solves for t where (linePoint + t*lineVector - planePoint)·planeVector = 0; a ray from
		// (0,5,0) along (0,-1,1) gives vpt 1, t 5 and the point (0,0,5).
		Vector3 resultPoint;
		//在3D坐标中 plane用一个垂直于平面的向量和这个平面上任意一点表达 line用线上一个点和线的方向向量表达
		float vp1, vp2, vp3, n1, n2, n3, v1, v2, v3, m1, m2, m3, t, vpt;
		vp1 = planeVector.x;
		vp2 = planeVector.y;
		vp3 = planeVector.z;
		n1 = planePoint.x;
		n2 = planePoint.y;
		n3 = planePoint.z;
		v1 = lineVector.x;
		v2 = lineVector.y;
		v3 = lineVector.z;
		m1 = linePoint.x;
		m2 = linePoint.y;
		m3 = linePoint.z;
		vpt = v1 * vp1 + v2 * vp2 + v3 * vp3;
		//首先判断直线是否与平面平行
		if (vpt == 0)
		{
			// A line parallel to the plane returns the point (-1,-1,-1).
			resultPoint.x = -1.0f;
			resultPoint.y = -1.0f;
			resultPoint.z = -1.0f;
		}
		else
		{
			t = ((n1 - m1) * vp1 + (n2 - m2) * vp2 + (n3 - m3) * vp3) / vpt;
			resultPoint.x = m1 + v1 * t;
			resultPoint.y = m2 + v2 * t;
			resultPoint.z = m3 + v3 * t;
		}
		return resultPoint;
	}

	void LateUpdate(){
		Vector3 temp = new Vector3 (oldscale.x * distance / 10, oldscale.y * distance / 10, oldscale.z * distance / 10);
		this.transform.localScale = temp;
	}


	void OnTriggerEnter(Collider other){
		TargetModel v = other.gameObject.GetComponent<TargetModel> ();
		// Accepts only a target that isn't taken yet and whose type equals this piece's type.
		if (v != null && !v.b_input) {
			if (v.GetTargetType () == this.type) {
				MTm = v;
				RorW = true;
				rightposition = other.gameObject.transform.localPosition;
				rightrotation = other.gameObject.transform.localRotation;
			}
		}
	}


	/// <summary>
	/// Repeats the entry check on every physics step while the piece overlaps the target.
	/// </summary>
	void OnTriggerStay(Collider other){
		TargetModel v = other.gameObject.GetComponent<TargetModel> ();
		if (v != null && !v.b_input) {
			if (v.GetTargetType () == this.type) {
				MTm = v;
				RorW = true;
				rightposition = other.gameObject.transform.localPosition;
				rightrotation = other.gameObject.transform.localRotation;
			}
		}
	}

	void OnTriggerExit(Collider other){
		// Leaving any trigger clears the match, so a release after that lets the piece ease back
		// to where it started.
		RorW = false;
	}


	/// <summary>
	/// Turns the piece from its rotation at pick-up to the target's rotation over 45 frames, with
	/// temptime/45 running from 1/45 to 1; the piece can't move once placed, so this runs once.
	/// </summary>
	IEnumerator RotationTing(){
		for(int i=0;i<45;i++){
			temptime++;
			this.transform.localRotation = Quaternion.Lerp (tempRotation, rightrotation, temptime/45);
			yield return new WaitForEndOfFrame();
		}
	}

}
