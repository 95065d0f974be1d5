/*
 * Subscribes OnRotateModel to the "ROTATEMODELBYCAMERADIRECTION" event through EventListener when
 * the object starts; the handler takes no action on the data it receives.
 */
using UnityEngine;

/// <summary>
/// 注册翻转事件
/// </summary>
public class EventRotateTheModel : MonoBehaviour
{
    /// <summary>
    /// 组初始化
    /// </summary>
    void Start()
    {
        EventListener.registerEvent("ROTATEMODELBYCAMERADIRECTION", OnRotateModel);
    }
    void Update()
    {

    }
    /// <summary>
    /// 响应事件
    /// </summary>
    void OnRotateModel(object data)
    {

    }
    /// <summary>
    /// 注销事件
    /// </summary>
    void OnDestroy()
    {
    }
}
