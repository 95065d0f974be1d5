/*
 * Guide-mode answer hotspot. A click reports index 0 and the first child renderer's transform
 * through hitboxevent, and during guide state 3 it disables its collider and hides itself 0.8
 * seconds later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AnsGuideUI : AnsUIBaseBehavior {
	private GameObject box;
	private Renderer render;
	// Use this for initialization
	void Start () {
		render = GetComponentInChildren<Renderer>();
		box = render.gameObject;
	}
	public override int OnClickListener ()
	{
		GameFacade.Instance.dispatchEvent("hitboxevent",new object[]{0,box.transform});
		if (GuideManager.Instance != null&&GuideManager.Instance.GuideState ==3) {
			StartCoroutine(NoActive ());
		}
		return 0;
	}
	/// <summary>
	/// The collider is disabled at once so a second click can't fire during the delay before the
	/// renderer hides.
	/// </summary>
	IEnumerator NoActive(){
		box.GetComponent<BoxCollider>().enabled = false;
		yield return new WaitForSeconds (0.8f);
		render.enabled = false;
		render.material.mainTexture = null;
	}
}
