/*
 * Plays m_sprites on an Image as a looping animation, starting after one second and stepping every
 * m_perTime seconds.
 */
using UnityEngine;
using UnityEngine.UI;
public class LoadTextureAndShow : MonoBehaviour {

	public Image m_componentimage;
	public Sprite[] m_sprites;

	private int num =0;
    public float m_perTime = 0.1f;

	// Use this for initialization
	void Start () {
        InvokeRepeating("SetImageSprite", 1, m_perTime);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetImageSprite()
	{
		// Steps before assigning, so the first frame shown is index 1; with three sprites the
		// order is 1, 2, 0, 1.
		num++;
		if(num >= m_sprites.Length)
		{
			num=0;
		}
		m_componentimage.sprite = m_sprites[num];
	}
}
