/*
 * Each frame writes the sprite's fill amount as a percentage to the label on the same object, so a
 * fill of 0.5 shows "50 %".
 */
using UnityEngine;

public class SetPercent : MonoBehaviour {

	private UILabel m_UILabel;
	public UISprite m_UISprite;

	// Use this for initialization
	void Start () {
		m_UILabel = GetComponent<UILabel>();
	}
	
	// Update is called once per frame
	void Update () {		
		m_UILabel.text = (m_UISprite.fillAmount * 100) + " %";	
	}
}
