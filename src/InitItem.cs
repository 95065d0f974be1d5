using UnityEngine;

public class InitItem : MonoBehaviour {

	//展示类型
	private SurfaceDownloadVo m_sdvo;

	public downing[] m_down;
	// Use this for initialization
	void Start () {
		var dlist =DownloadManager.instance.GetSurfaceDownLoadVoList ();

		for(int i = 0;i< dlist.Count;i++)
		{
		}
	}

	public void SetSurfaceVo(SurfaceDownloadVo vo)
	{
		m_sdvo = vo;
	}

	public void InitSurfaceItem()
	{
	}

	// Update is called once per frame
	void Update () {
	
	}
}
