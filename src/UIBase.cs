/*
 * Base class for UI managers, which are started through m_Start and identified by NAME.
 */
using UnityEngine;

public abstract class UIBase : MonoBehaviour {

    public abstract void m_Start();

    public virtual void Dispose()
    {

    }

	public virtual string NAME(){
		return "UIBase";
	}
}
