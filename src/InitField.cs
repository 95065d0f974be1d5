/*
 * Shows one field as a row with its name and remote icon, plus one downing item per surface of
 * that field laid out in a line. SetFieldVo must come before InitFieldData and InitItems, which
 * both read the stored record. The row button opens the shared panel m_desc and fills it from the
 * same record.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class InitField : MonoBehaviour {

	public GameObject m_desc;

	public Button m_b;
	public GameObject m_surfaceprefab;

	FieldDownloadVo m_fvo;

	public Image m_image;
	public Text m_text;


	// Use this for initialization
	void Start () {
		m_b.onClick.AddListener (Onclick);
	}

	void Onclick()
	{
		m_desc.SetActive (true);
		detaildescription dd = m_desc.GetComponent<detaildescription> ();
		dd.SetFieldVo (m_fvo);
		dd.InitFieldData ();
		dd.InitItems ();
	}

	public void SetFieldVo(FieldDownloadVo  vo)
	{
		m_fvo = vo;
	}

	public void InitFieldData()
	{
		m_text.text = m_fvo.chname;

		StartCoroutine (loadimage (m_fvo.icon.remoteUrl));
	}

	IEnumerator loadimage(string path)
	{
		// The ".pwd" part is stripped from the URL before the request; on error the image keeps
		// its current sprite.
		path = path.Replace (".pwd", string.Empty);
		
		ValnoniaDebug.Log ("field " + path);
		
		WWW www = new WWW (path);
		
		yield return www;
		
		if (www.error != null) {
			ValnoniaDebug.Log ("error " + www.error);
			www.Dispose ();
			
			yield return null;
			
		} else {
			
			Texture2D tex = www.texture;
			Sprite sp = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height),new Vector2(0.5f,0.5f) );
			
			m_image.sprite = sp;
			www.Dispose ();
			
		}
	}

	public void InitItems()
	{
		int i = 0;
		var sdlist = DownloadManager.instance.GetSurfaceList (m_fvo.field);

		foreach (var sd in sdlist) 
		{
			GameObject obj = GameObject.Instantiate (m_surfaceprefab) as GameObject;
			obj.transform.SetParent (transform);
			
			RectTransform rect = obj.GetComponent<RectTransform>();
			
			// Items are 110 units apart, starting left of centre: i = 0 gives x = -110, i = 1
			// gives 0 and i = 2 gives 110.
			rect.anchoredPosition = new Vector2((i-1)*110,0);
			
			downing item = obj.GetComponent<downing> ();
			
			item.SetSurfaceVo (sd);
			
			item.InitItems();
			
			
			i = i + 1;
		}
	}

	// Update is called once per frame
	void Update () {
	}
}
