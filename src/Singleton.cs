/*
 * Generic base that exposes the most recently awakened instance of T. Subclasses that override
 * Awake must call base.Awake to register.
 */
using UnityEngine;

/// <summary>
/// 单例基类
/// </summary>
/// <typeparam name="T">单例类</typeparam>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
    /// <summary>
    /// 单例对象
    /// </summary>
    private static T instance;

    /// <summary>
    /// 获取单例对象
    /// </summary>
    public static T Instance {
        get { return Singleton<T>.instance; }
    }

    /// <summary>
    /// 唤醒时调用
    /// </summary>
    protected virtual void Awake() {
        // If the object is not a T, the cast gives null and Instance becomes null.
        Singleton<T>.instance = this as T;
    }

    /// <summary>
    /// 销毁时调用
    /// </summary>
    protected virtual void OnDestroy() {
        // Destroying any instance clears the shared reference.
        Singleton<T>.instance = null;
    }
}
