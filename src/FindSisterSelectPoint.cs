/*
 * Builds a row of indicator points for a scroll bar and keeps the selected point, the bar value
 * and the previous/next arrows in step. InitPoint must be called after Awake has set the bar. It
 * sizes the arrays, spawns the points and wires the clicks. Point and arrow clicks set num and
 * move the bar to num * offset. A repeating ChangePointValue polls the bar and selects the point
 * whose slice holds the value, and SetbnState hides the arrow at either end.
 */
using UnityEngine;
using System.Collections;

public class FindSisterSelectPoint : MonoBehaviour
{
	GameObject[] point;
	public UIScrollBar m_UIScrollBar;
	float offset;
	UIToggle[] m_UIToggle;
	float oldScorllValue;
	float moveOffset;
	public static FindSisterSelectPoint instance;
	public GameObject previous;
	public GameObject next;
	int num = 0;
	private string MyARPath;
	float firstPoint_x;
	void Awake ()
	{
		instance = this;
		m_UIScrollBar.value = 1;
	}

	public void InitPoint (int pointNum, string path)
	{
		MyARPath = path;
		point = new GameObject[pointNum];
		m_UIToggle = new UIToggle[pointNum];
		// Points are spaced 45 apart and centred on 0. With 5 points the start is -90, giving -90,
		// -45, 0, 45 and 90.
		firstPoint_x = (point.Length - 1) * -22.5f;//点集合的起始x坐标
		// Bar value per step. 5 points gives 0.25, so the last point lands on 1.0; a single point
		// gives 0, which avoids dividing by zero.
		offset = point.Length > 1 ? 1.0f / (point.Length - 1) : 0f;
		// Slice width for polling: 5 points gives slices 0.2 wide.
		moveOffset = 1.0f / point.Length;
		oldScorllValue = m_UIScrollBar.value;
		UIEventListener.Get (previous).onClick = ClickPrevious;
		UIEventListener.Get (next).onClick = ClickNext;
		// With one point, nothing is spawned and no polling starts. m_UIToggle[0] stays null, and
		// that is the case the arrow handlers check for.
		if (pointNum > 1) {
			LoadPointRes ();			//实例化点和每个点的coliider
			InvokeRepeating ("ChangePointValue", 2f, 0.5f);
		}
		//智能わからないけど、Value設定バグ
		m_UIScrollBar.value = 0.001f;	
		// At 0.001 this falls into the <=0.05 branch, hiding previous and showing next before the
		// listener is attached and the bar is reset to 0.
		SetbnState ();
		m_UIScrollBar.onChange.Add (new EventDelegate (SetbnState));
		m_UIScrollBar.value = 0;
		m_UIScrollBar.ForceUpdate ();
	}
		
	public void ChangePointValue ()
	{
		if (oldScorllValue != m_UIScrollBar.value) {
			for (int i = 0; i < point.Length; i++) {
				// With 5 points and a value of 0.5, slice 2 matches (0.4 <= 0.5 < 0.6). The i ==
				// Length - 1 clause lets 1.0 select the last point.
				if (m_UIScrollBar.value >= moveOffset * (i) && (m_UIScrollBar.value < moveOffset * (i + 1) || i == point.Length - 1)) {
					m_UIToggle [i].value = true;//改変点	
					num = i;
				}
			}
			oldScorllValue = m_UIScrollBar.value;
		}
	}

	public void ClickPoint (GameObject button)
	{
		// LoadPointRes names each point by its index, so parsing the name recovers it.
		num = int.Parse (button.name);
		//改変点	
		m_UIScrollBar.value = num * offset;//点按下改变滑块值
	}

	void ClickPrevious (GameObject button)
	{
		// Wraps around: from the first point this goes to the last, and ClickNext goes from the
		// last to the first.
		if (num == 0) {
			num = point.Length - 1;
		} else {
			num--;			
		}
		if (m_UIToggle [num] != null)
			m_UIToggle [num].value = true;//改変点
		m_UIScrollBar.value = num * offset;
		// Recording the value makes the next poll see no change and leaves the chosen toggle
		// alone.
		oldScorllValue = m_UIScrollBar.value;

	}

	void ClickNext (GameObject button)
	{
		if (num == point.Length - 1) {
			num = 0;
		} else {
			num++;
		}
		if (m_UIToggle [num] != null)
			m_UIToggle [num].value = true;//改変点
		m_UIScrollBar.value = num * offset;//点按下改变滑块值
		oldScorllValue = m_UIScrollBar.value;
	}

	void SetbnState ()
	{
		// Only the ends change the arrows; between 0.05 and 0.95 both keep whatever state they
		// last had.
		if (m_UIScrollBar.value >= 0.95f) {
			if (next.GetComponent<BoxCollider> ().enabled) {
				next.GetComponent<BoxCollider> ().enabled = false;
				next.GetComponent<UISprite> ().alpha = 0f;
			}
			if (!previous.GetComponent<BoxCollider> ().enabled) {
				previous.GetComponent<BoxCollider> ().enabled = true;
				previous.GetComponent<UISprite> ().alpha = 1f;
			}
		}
		if (m_UIScrollBar.value <= 0.05f) {
			if (previous.GetComponent<BoxCollider> ().enabled) {
				previous.GetComponent<BoxCollider> ().enabled = false;
				previous.GetComponent<UISprite> ().alpha = 0f;
			}
			if (!next.GetComponent<BoxCollider> ().enabled) {
				next.GetComponent<BoxCollider> ().enabled = true;
				next.GetComponent<UISprite> ().alpha = 1f;
			}
		}
	}

	//実行、生成、点制御まとめ
	void LoadPointRes ()
	{
		for (int i = 0; i < point.Length; i++) {
			point [i] = Instantiate (Resources.Load<GameObject> ("Point")) as GameObject;
			point [i].transform.parent = gameObject.transform;
			point [i].transform.localScale = Vector3.one;
			point [i].name = i.ToString ();
			point [i].transform.localPosition = new Vector3 (firstPoint_x, 0, 0);
			firstPoint_x += 45f;
			UIEventListener.Get (point [i]).onClick = ClickPoint;
			m_UIToggle [i] = point [i].GetComponent<UIToggle> ();
			// Toggles sharing a non-zero group act as radio buttons, so setting one true clears
			// the rest.
			m_UIToggle [i].group = 4;
		}
	}

	IEnumerator LoadPoint ()
	{
		WWW www = new WWW (MyARPath);
		yield return www;
		if (www.error != null) {
			Debug.Log ("www.error :" + www.error);
		}
		if (www.isDone) {
			AssetBundle ab = www.assetBundle;
			for (int i = 0; i < point.Length; i++) {
				point [i] = Instantiate (ab.LoadAsset ("Point")) as GameObject;
				point [i].transform.parent = gameObject.transform;
				point [i].transform.localScale = Vector3.one;
				point [i].name = i.ToString ();
				point [i].transform.localPosition = new Vector3 (firstPoint_x, 0, 0);
				firstPoint_x += 45f;
				UIEventListener.Get (point [i]).onClick = ClickPoint;
				m_UIToggle [i] = point [i].GetComponent<UIToggle> ();
				m_UIToggle [i].group = 4;
			}
			// Unload(false) frees the bundle but keeps the points already instantiated from it.
			ab.Unload (false);
		}
	}
}
