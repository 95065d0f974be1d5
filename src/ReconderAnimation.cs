/*
 * Cycles the attached UISprite through sprites named record0 up to record(aniCount-1), changing
 * frame once fRate seconds have passed since the last change.
 */
using UnityEngine;

public class ReconderAnimation : MonoBehaviour {

    public float fRate;
    public float nextFire;

    public int aniCount;

    UISprite m_UISprite;
    float fNextTime;
    int i;

    // Use this for initialization
    void Start () {

        m_UISprite = gameObject.GetComponent<UISprite>();
    }
	
	// Update is called once per frame
	void Update () {
        // Wraps the index after the last frame: with aniCount 3 the sprites run record0, record1,
        // record2, record0 and so on.
        if (i > aniCount - 1)
            i = 0;

        if (Time.time > nextFire)
        {
            if (i < aniCount)
            {
                nextFire = Time.time + fRate;
                m_UISprite.spriteName = "record" + i;
                i++;
            }
        }
    }
}
