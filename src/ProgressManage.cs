/*
 * Spins its own transform at m_speed degrees per second and hides itself as soon as the primary
 * mouse button is held.
 */
using UnityEngine;

public class ProgressManage : MonoBehaviour {
    public RectTransform m_transform;

    public float m_speed = 150;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetMouseButton(0))
        {

            EndTheProgressPanel();
        }
        // Subtracting from z turns the icon clockwise; at 150 degrees per second, one turn takes
        // 2.4 s.
        transform.eulerAngles = new Vector3(0, 0, transform.eulerAngles.z - Time.deltaTime * m_speed);
	}

    public void EndTheProgressPanel()
    {
        this.gameObject.SetActive(false);
    }
}
