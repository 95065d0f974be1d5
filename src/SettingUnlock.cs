/*
 * On an NGUI click, checks whether m_demo's client is valid. If it is, it requests user info;
 * otherwise it shows the weixinFalied object.
 */
using UnityEngine;

public class SettingUnlock : MonoBehaviour {

    //  从微信切回后检测使用.
    public Demo m_demo;
    public GameObject weixinFalied;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnClick()
    {
        if (m_demo.IsClientValid())
        {
            m_demo.GetUserInfor();
        }
        else
        {
            weixinFalied.SetActive(true);
            return;
        }
    }
}
