/*
 * Keeps one prop instance for each prop name the player owns, built through PropFactory and kept
 * for reuse. refrash reloads names and counts from GameFacade. UsingProp starts a prop, tells
 * GameFacade to remove one, re-syncs and broadcasts the change. Update forwards to every held prop
 * so their timers run.
 */
using System.Collections.Generic;
using UnityEngine;

public class PropSystem : ISystem
{
    private Dictionary<string, IProp> WProps;
    public PropSystem() {
        WProps = new Dictionary<string, IProp>();
    
    }
    /// <summary>
    /// 使用道具
    /// </summary>
    public bool UsingProp(string _name)
    {
        bool flag = false;
        // Nothing happens unless the prop is known and has a count above zero. A refresh and the
        // event still follow.
        if (WProps.ContainsKey(_name)&&WProps[_name].PropNum>0)
        {
            IProp _prop = WProps[_name];
            _prop.Init();
           GameFacade.Instance.DelectProp(_name);
            flag = true;
        }
        // Counts are reloaded from GameFacade after DelectProp, replacing the local decrement made
        // by Init.
        refrash();
        GameFacade.Instance.dispatchEvent("ReafrashProp",null);
        return flag;
    }

    /// <summary>
    /// 获取道具百分比
    /// </summary>
    public float GetPropPercent(string _name)
    {
        if (WProps.ContainsKey(_name)&&WProps[_name]!=null)
        {
            return WProps[_name].timerPer;
        }
        return 0;
    }

    public int GetPropCount(string _name)
    {
        if (WProps.ContainsKey(_name))
        {
            return WProps[_name].PropNum;
        }
        return 0;
    }



    public override void Init()
    {
        refrash();
    }

    public void refrash()
    {
        string[] _props = GameFacade.Instance.GetPropsName();

        if (_props != null)
        {
            for (int i = 0; i < _props.Length; i++)
            {
                string _curName = _props[i];
                if (string.IsNullOrEmpty(_curName))
                {
                    continue;
                }
				IProp _curProp = null;
                // Props are created only once per name. Later refreshes update only their counts.
                if (!WProps.ContainsKey(_curName))
                {
                    _curProp = PropFactory.CreateProp(_curName);
                    if (_curProp != null)
                    {
                        WProps[_curName] = _curProp;
                    } 
                }
                if (WProps.ContainsKey(_curName))
                {
                    int num = GameFacade.Instance.GetPropNum(_curName);
                    // A count of -1 from GameFacade is stored as 0.
                    WProps[_curName].InitPropNum(num != -1 ? num : 0);
					
                }
				Debug.Log(_curName);
            }
        }

    }
    public override void Update()
    {
        // Every held prop is updated. Props with a zero timer do nothing.
        foreach (var item in WProps)
        {
            item.Value.Update();
        }
    }

    public override void Dispose()
    {
        WProps.Clear();
    }
}
