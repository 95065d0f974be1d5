/*
 * Base MonoBehaviour for a scene loop that owns a Facade and a root UIBase. Awake publishes
 * Instance; Start initializes the facade, then the UI, then registers the Dispose event.
 */
using UnityEngine;

public class BaseLoop : MonoBehaviour {
	public UIBase UIM;
	/// <summary>
	/// This class never assigns GF, so it must be set before Start runs m_Start.
	/// </summary>
	protected Facade GF;
	public static BaseLoop Instance;
	public BaseLoop(){
	}
	protected virtual void Dispose(object data){
		GF.Dispose ();
		UIM.Dispose ();
		Instance = null;
	}
	protected virtual void m_Awake(){
		Instance = this;
	}
	protected virtual void m_Start(){
		GF.Init ();
		UIM.m_Start ();
		GF.registerEvent ("Dispose", Dispose);
	}
	protected virtual void m_Update(){
		GF.Update ();
	}
	public virtual string NAME(){
		return "BaseLoop";
	}
	protected virtual void Awake(){
		m_Awake ();
	}
	protected virtual void Start(){
		m_Start ();
	}
}
