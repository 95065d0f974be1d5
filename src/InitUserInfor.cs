/*
 * Shows the signed-in user's nickname from shareShouquan at start, then downloads the avatar from
 * its headimgurl and sets it as the image sprite; a failed download is only logged.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using UnityEngine.UI;

public class InitUserInfor : MonoBehaviour {

    public Image m_userImage;

    public Text m_userName;

	// Use this for initialization
	void Start () {
        m_userName.text = shareShouquan.GetUserData().nickname;
        StartCoroutine(SetUserImage());
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    private IEnumerator SetUserImage()
    {
        WWW www = new WWW(shareShouquan.GetUserData().headimgurl);
        yield return www;

        if (www.error != null)
        {
            Debug.LogError(www.error);
        }
        else
        {
            Sprite sp = new Sprite();
            // The sprite covers the whole downloaded texture, with its pivot at the bottom-left
            // corner.
            Texture2D tex = www.texture;
            sp = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0, 0));
            m_userImage.sprite = sp;
        }
        www.Dispose();
    }
}
