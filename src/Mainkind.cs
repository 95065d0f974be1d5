/*
 * Cover tile for one book kind. Start reads the kind's local image path from
 * UIManager.kind[kindType] and loads it into m_UITexture. Clicking the tile opens the kind panel
 * for kindNum and kindType. kindType must already be a valid index into UIManager.kind when Start
 * runs.
 */
using UnityEngine;
using System.Collections;

public class Mainkind:MonoBehaviour {

	public int kindNum,kindType;
	private bool m_switch;
	public string localUrl;
    public UITexture m_UITexture;
    public string path;

	void Start () {
		localUrl = UIManager.instance.kind[kindType].kind.localUrl;

        if (Application.platform == RuntimePlatform.Android)
        {
            path = "file:///" + localUrl;
        }else{
            path = "file:///" + localUrl;
        }
		StartCoroutine ("LoadTexture");
	}

	void Update () {

	}

	void OnClick () {
		ValnoniaDebug.Log("kindNum :" + kindNum + " kindType :" + kindType);
        UIManager.instance.InitPanelKind(kindNum, kindType);
		PanelManager.instance.LoadPanel (PanelType.kind);
	}

	IEnumerator LoadTexture () {
		WWW www = new WWW (path);
		yield return www;
		// On a read error the texture is left unchanged.
		if (www.error != null) {
			ValnoniaDebug.Log (www.error);
		}
		
		else if (www.isDone) {
			m_UITexture.mainTexture = www.texture;
		}
	}

}
