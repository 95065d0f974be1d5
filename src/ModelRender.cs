/*
 * Shows or hides a tracked model and its particles as tracking is found or lost. Found waits half
 * a second before enabling the renderers and colliders under m_Gobj, while lost hides them at
 * once. Each call stops the other's pending coroutine, so a loss within that half second keeps the
 * model hidden. While SetTargetVector has turned the flag on, Update turns the model toward the
 * given point every frame.
 */
using UnityEngine;
using System.Collections;

public class ModelRender : MonoBehaviour {

	public ParticleSystem m_particle;

	public GameObject m_Gobj;

	bool btwotrack = false; // 双图

	Vector3 Vtargetpoint = Vector3.zero;

	// Use this for initialization
	void Start () {
			m_particle.Stop ();

		OnTrackingLost ();
	}
	
	// Update is called once per frame
	void Update () {
		if (btwotrack) {
			ValnoniaDebug.Log (Vtargetpoint);

			m_Gobj.transform.LookAt(Vtargetpoint);

		}
	}

	public void SetTargetVector(bool b,Vector3 vec)
	{
		btwotrack = b;
		Vtargetpoint = vec;
	}

	public void TrackFound()
	{
		ValnoniaDebug.Log("TrackFound!1");
		
		m_particle.Play ();
		
		// Stopping by name works here because both coroutines are started by name.
		StopCoroutine ("Lost");
		StartCoroutine ("Found");
	}
	
	public void TrackLost()
	{
		ValnoniaDebug.Log("TrackLost1");
		
		m_particle.Stop ();
		StopCoroutine ("Found");
		StartCoroutine ("Lost");
	}

	IEnumerator Found()
	{
		yield return new WaitForSeconds(0.5f);
		OnTrackingFound();
	}

	IEnumerator Lost()
	{
		ValnoniaDebug.Log("TrackLost2");
		
		OnTrackingLost();
		yield return null;
	}

	void OnTrackingFound()
	{
		
		
		// Passing true also collects components on inactive children.
		Renderer[] rendererComponents = m_Gobj.GetComponentsInChildren<Renderer>(true);
		Collider[] colliderComponents = m_Gobj.GetComponentsInChildren<Collider>(true);
		
		// Enable rendering:
		foreach (Renderer component in rendererComponents)
			component.enabled = true;
		
		// Enable colliders:
		foreach (Collider component in colliderComponents)
			component.enabled = true;
		
	}
	
	void OnTrackingLost()
	{

		Renderer[] rendererComponents = m_Gobj.GetComponentsInChildren<Renderer>(true);
		Collider[] colliderComponents = m_Gobj.GetComponentsInChildren<Collider>(true);
		
		// Disable rendering:
		foreach (Renderer component in rendererComponents)
			component.enabled = false;
		
		// Disable colliders:
		foreach (Collider component in colliderComponents)
			component.enabled = false;
		
	}
	
}
