/*
 * Flip-book animation on a UISprite: it steps through sprites named "ani_0" to "ani_" plus
 * (aniCount - 1), one frame every fRate seconds, and loops back to the start.
 */
using UnityEngine;

public class TexAnimation : MonoBehaviour {

	public float fRate;
	/// <summary>
	/// Time of the next frame change; setting it in the inspector delays the first frame.
	/// </summary>
	public float nextFire;
	public int aniCount;
	private UISprite m_UISprite;
	private float fNextTime;
	private int i;
	void Start () {
		m_UISprite = gameObject.GetComponent<UISprite>();
	}

	void Update () {
		// Wraps the index after the last frame. With aniCount 3 and fRate 0.1, the frames run
		// ani_0, ani_1, ani_2 and back to ani_0, one every 0.1 seconds.
		if (i > aniCount - 1) {
			i = 0;
		}
		// With aniCount 0 the index is reset every frame and this test never passes, so the sprite
		// is left unchanged.
		if (Time.time > nextFire && i < aniCount) {
			nextFire = Time.time + fRate;
			m_UISprite.spriteName = "ani_" + (i).ToString();
			i++;
		}
	}
}
