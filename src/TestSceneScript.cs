/*
 * Caps the frame rate at 60 when the scene starts.
 */
using UnityEngine;

using ValsaRo;

	public class TestSceneScript : MonoBehaviour {
		// Use this for initialization
		void Start () {

			Application.targetFrameRate = 60;
		}
	}
