/*
 * Builds the field list at start: one InitField row per field record, each given the shared detail
 * panel and filled at once.
 */
using UnityEngine;

public class InitFields : MonoBehaviour {
	public GameObject m_obj;

	public GameObject m_Fieldprefab;
	// Use this for initialization
	void Start () {
		int i = 0;

		var fdlist = DownloadManager.instance.GetFieldDownLoadVoList();

		foreach (var fd in fdlist) 
		{

			GameObject obj = GameObject.Instantiate (m_Fieldprefab) as GameObject;
			obj.transform.SetParent (transform);
			
			RectTransform rect = obj.GetComponent<RectTransform>();
			
			// Rows stack downward at x = -300: i = 0 gives y = -100 and i = 1 gives y = -300.
			rect.anchoredPosition = new Vector2(-300,-(i+0.5f)*200);

			InitField item = obj.GetComponent<InitField> ();

			item.SetFieldVo (fd);

			item.m_desc = m_obj;
			
			item.InitFieldData();
			
			item.InitItems();

			i = i+1;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
