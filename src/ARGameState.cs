/*
 * Holds the AR scene's shared state: an integer per PropType and the current AnsState, plus one
 * observer list for each of the two. Each setter or delete writes the value and then calls every
 * registered callback for that kind of state at once, in registration order. Prop callbacks
 * receive the dictionary itself and answer callbacks receive the new AnsState. Dispose empties
 * both callback lists but leaves the stored state as it is.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 游戏状态类：统一管理游戏状态信息；
/// 	1，道具状态；
/// 	2，答题状态；
/// </summary>
public class ARGameState
{
    /// <summary>
    /// 道具状态
    /// </summary>
    private Dictionary<PropType, int> PropState;
    /// <summary>
    /// 答题状态
    /// </summary>
    private AnsState AState;

    /// <summary>
    /// Both lists are walked by index with Count read on every pass, so a callback added during a
    /// notification is also called in that same pass.
    /// </summary>
    private List<UnityAction<object>> OnAnsStateChange;
    private List<UnityAction<object>> OnPropStateChange;
    /// <summary>
    /// 游戏状态类：统一管理 某一时刻的状态，人物信息 答题状态等；
    /// </summary>
    public ARGameState()
    {
        // The lists and the dictionary must all exist before the SetPropState call below, which
        // writes the dictionary and walks OnPropStateChange; that list is still empty then, so no
        // callback fires.
        OnAnsStateChange = new List<UnityAction<object>>();
        OnPropStateChange = new List<UnityAction<object>>();
        PropState = new Dictionary<PropType, int>();
        AState = AnsState.None;
        // 初始化状态值
        SetPropState(PropType.none, 0);
    }

    // 设置道具状态
    public void SetPropState(PropType _propState, int pindex)
    {
        // The indexer inserts or overwrites, so setting a type that is already present replaces
        // its value instead of throwing.
        PropState[_propState] = pindex;
        for (int i = 0; i < OnPropStateChange.Count; i++)
        {
            // Callbacks get the same dictionary reference this class keeps, so they see any later
            // changes to it as well.
            OnPropStateChange[i](PropState);
        }
    }

    public void DelPropState(PropType _propState )
    {
        if (PropState.ContainsKey(_propState))
            PropState.Remove(_propState);

        // Callbacks run even when the key was absent and nothing was removed.
        for (int i = 0; i < OnPropStateChange.Count; i++)
        {
            OnPropStateChange[i](PropState);
        }
    }
    public List<int> GetPropState()
    {
        // Only the values are returned, in dictionary order and without their PropType keys; the
        // none entry set to 0 by the constructor is included unless it was deleted.
        List<int> stateList = new List<int>(PropState.Values);
        return stateList;
    }

    // 设置当前答题状态
    public void SetAnsState(AnsState _ansState)
    {
        // The new state is not compared with the old one, so setting the same state again still
        // calls every answer callback.
        AState = _ansState;

        for (int i = 0; i < OnAnsStateChange.Count; i++)
        {
            OnAnsStateChange[i](AState);
        }
    }
    // 获取当前答题状态
    public AnsState GetAnsState()
    {
        return AState;
    }

    /// <summary>
    /// 添加回调函数 传入btn注销函数
    /// </summary>
    /// <param name="callback">回调传值</param>
    public void AddAnsCallback(UnityAction<object> callback)
    {
        // Contains uses delegate equality, so the same method on the same target is stored only
        // once.
        if(!OnAnsStateChange.Contains(callback))
          OnAnsStateChange.Add(callback);
    }

    public void AddPropCallback(UnityAction<object> callback)
    {
        if (!OnPropStateChange.Contains(callback))
            OnPropStateChange.Add(callback);
    }

    public void RemoveAnsCallback(UnityAction<object> callback)
    {
        if( OnAnsStateChange.Contains(callback))
            OnAnsStateChange.Remove(callback);
    }
    public void RemovePropCallback(UnityAction<object> callback)
    {
        if( OnPropStateChange.Contains(callback))
            OnPropStateChange.Remove(callback);
    }

    public void Dispose()
    {
        OnAnsStateChange.Clear();
        OnPropStateChange.Clear();
    }
}
