/*
 * Shows the device camera feed on the first child's mesh when
 * FindSisterManager.Instance.ArOrJieNeng is true, and hides that child otherwise. The start
 * coroutine asks for webcam permission, opens the first device at a requested 1280x720 and 120
 * fps, and puts the texture on the mesh's first material. OnDestroy undoes this.
 */
using UnityEngine;
using System.Collections;

public class OpenCamera : MonoBehaviour {
    
    public string deviceName;
    private static WebCamTexture tex;
    public Texture2D _tex;
    GameObject bg;
	void Start () {
        bg = transform.GetChild(0).gameObject;
        if (FindSisterManager.Instance.ArOrJieNeng)
        {
            StartCoroutine(start());//打开摄像头.设置背景
        }
        else {
            bg.SetActive(false);
        }

        // Makes the Y scale positive so the feed is never shown upside down.
        bg.transform.localScale = new Vector3(bg.transform.localScale.x, Mathf.Abs(bg.transform.localScale.y), bg.transform.localScale.z);
	}
    public IEnumerator start()
    {
        yield return Application.RequestUserAuthorization(UserAuthorization.WebCam);
        if (Application.HasUserAuthorization(UserAuthorization.WebCam))//检查是否允许访问WebCam，true：允许
        {
            WebCamDevice[] devices = WebCamTexture.devices;
            if (devices.Length != 0)
            {
                deviceName = devices[0].name;
            }
            tex = new WebCamTexture(deviceName, 1280, 720, 120);
            tex.Play();
        }
         bg.GetComponent<MeshRenderer>().materials[0].mainTexture = tex;
    }
    void OnDestroy()
    {
        if (tex == null)
        {
            return;
        }
        bg.GetComponent<MeshRenderer>().materials[0].mainTexture = null;
        tex.Stop();
        tex = null;
    }
}
