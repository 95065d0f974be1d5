/*
 * Spins the transform clockwise about Z at m_speed degrees per second.
 */
using UnityEngine;

public class UIProgress :MonoBehaviour {
    public Transform m_transform;
    public float m_speed = 150f;
	void Start () {
	
	}
	
	void Update () {
	m_transform.eulerAngles = new Vector3(0,0,m_transform.eulerAngles.z - Time.deltaTime * m_speed);
	
	}
}
