/*
 * Keeps asking the Vuforia camera for continuous autofocus, first in Start and then every frame
 * until a request succeeds.
 */
using UnityEngine;

public class CameraManage : MonoBehaviour {
	
	private bool m_bfocus;
	void Start () {
		m_bfocus = Vuforia.CameraDevice.Instance.SetFocusMode (Vuforia.CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
	}

	void Update () {
		// The flag stays false while the request fails, so it is retried each frame.
		if (!m_bfocus) {
			m_bfocus = Vuforia.CameraDevice.Instance.SetFocusMode (Vuforia.CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
		}
		
	}
}
