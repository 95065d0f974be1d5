/*
 * Caches the owning game object in Start, and DestroyObj destroys that cached object, so
 * DestroyObj depends on Start having run first.
 */
using UnityEngine;


/// <summary>
/// 销毁自身脚本
/// </summary>
public class DestroySelf : MonoBehaviour {
    GameObject m_obj;
	// Use this for initialization
	void Start () {
        m_obj = this.gameObject;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// 销毁自身 并作为响应事件函数
    /// </summary>
    public void DestroyObj()
    {
        Destroy(m_obj);
    }
}
