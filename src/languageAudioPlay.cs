/*
 * Switches two icon images between two sprite states and receives play signals. Both images stay
 * hidden until the first UpdateUI call. PlayAudio only reads the current show number and logs it.
 */
using UnityEngine;
using UnityEngine.UI;

public class languageAudioPlay : MonoBehaviour {

	public Sprite[] m_replaysprite;
	public Sprite[] m_othersprite;

	public Image m_replayimage;
	public Image m_otherimage;


	// Use this for initialization
	void Start () {
		if (m_replayimage != null) {
			m_replayimage.enabled = false;
		}
		
		if (m_otherimage != null) {
			m_otherimage.enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	//更新配音的用户界面
	public void UpdateUI(bool currentenglish) {


		// Null images are skipped, so either image may be left unassigned.
		if (m_replayimage != null) {
			m_replayimage.enabled = true;
		}
		
		if (m_otherimage != null) {
			m_otherimage.enabled = true;
		}

		// True picks replay sprite 1 and other sprite 0; false swaps to 0 and 1, so each array
		// needs at least two entries.
		if (currentenglish) {  // 中文状态
			if(m_replayimage !=null)
			{
				m_replayimage.sprite = m_replaysprite[1];
			}


			if(m_otherimage != null)
			{
				m_otherimage.sprite = m_othersprite[0];
			}
		} else {  //英文状态
			if(m_replayimage != null)
			{
			    m_replayimage.sprite = m_replaysprite[0];
			}
			
			
			if(m_otherimage != null)
			{
				m_otherimage.sprite = m_othersprite[1];
			}
		}	
		
	}
	
	//接收并处理播放音频的信号
	public void PlayAudio (bool breplay) {
		
		int num = GameManage.instance.GetCurrentShowNum ();
		
		if (breplay) { //重复播放
			
			
			ValnoniaDebug.Log("breplay");
			
		} else { //其他播放
			ValnoniaDebug.Log("other" + num);
		}
	}
	
}
