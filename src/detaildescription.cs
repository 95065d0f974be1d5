/*
 * Fills the detail panel for one field with its name, description and icon, and lists one
 * detailmanage row per surface of the field. SetFieldVo must run first, because the other methods
 * read the stored record.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class detaildescription : MonoBehaviour {

	public GameObject m_Detailprefab;

	FieldDownloadVo m_fvo;

	public Image m_image;
	public Text m_description;
	public Text m_name;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetFieldVo(FieldDownloadVo  vo)
	{
		m_fvo = vo;
	}
	
	public void InitFieldData()
	{
		m_name.text = m_fvo.chname;
		m_description.text = m_fvo.description;

		StartCoroutine (loadimage (m_fvo.icon.remoteUrl));
	}

	IEnumerator loadimage(string path)
	{
		// The request is disposed after either outcome.
		path = path.Replace (".pwd", string.Empty);
		
		WWW www = new WWW (path);
		
		yield return www;
		
		if (www.error != null) {
			ValnoniaDebug.Log ("error " + www.error);
			
			yield return null;
			
		} else {
			
			Texture2D tex = www.texture;
			Sprite sp = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height),new Vector2(0.5f,0.5f) );
			
			m_image.sprite = sp;
			
		}
		www.Dispose ();
	}

	public void InitItems()
	{
		int i = 0;
		var sdlist = DownloadManager.instance.GetSurfaceList (m_fvo.field);
		
		foreach (var sd in sdlist) 
		{
			GameObject obj = GameObject.Instantiate (m_Detailprefab) as GameObject;
			obj.transform.SetParent (transform);
			
			RectTransform rect = obj.GetComponent<RectTransform>();
			
			// Rows stack downward 110 apart from y = -35: i = 0 gives -35 and i = 1 gives -145.
			rect.anchoredPosition = new Vector2(0,-i*110-35);
			
			detailmanage item = obj.GetComponent<detailmanage> ();
			
			item.SetSurfaceVo (sd);
			
			item.InitItems();
			
			
			i = i + 1;
		}
	}
}
