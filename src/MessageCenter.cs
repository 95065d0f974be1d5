/*
 * Routes named messages to IBaseMHandle receivers through a lazily created shared instance.
 * Handlers in the broadcast list get every message sent with SendListMessge and must check the
 * name themselves. Handlers in the dictionary are stored per name and get only SendDictMessge
 * calls for that name. Registration ignores null or empty names and repeated handlers, and a send
 * with an unknown name does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class MessageCenter
{
    //唯一接口
    private static MessageCenter _MCenter;


    /// <summary>
    /// 不过滤名称的向全局所有注册了的对象发送
    /// </summary>
    List<IBaseMHandle> BaseMHandlelist;
    /// <summary>
    /// 过滤向注册了的对象发送
    /// </summary>
    Dictionary<string, List<IBaseMHandle>> BaseMHandles;


    /// <summary>
    /// 单例
    /// </summary>
    public static MessageCenter MCenter
    {

        get
        {
            // Created on first access; the public constructor still allows separate instances with
            // their own lists.
            if (_MCenter == null)
            {
                _MCenter = new MessageCenter();
            }
            return _MCenter;
        }
    }

    public MessageCenter()
    {
        BaseMHandlelist = new List<IBaseMHandle>();
        BaseMHandles = new Dictionary<string, List<IBaseMHandle>>();
    }
    /// <summary>
    /// 通过消息名称来注册字典消息 过滤发送
    /// </summary>
    /// <param name="MessageName"></param>
    /// <param name="baseMHandle"></param>
    public void RegDictMessage(string MessageName, IBaseMHandle baseMHandle)
    {
        if (string.IsNullOrEmpty(MessageName))
        {
            return;
        }
        if (!BaseMHandles.ContainsKey(MessageName))
        {
            BaseMHandles[MessageName] = new List<IBaseMHandle>();
        }
        // A handler registered twice under one name is stored once, so it gets one call per send.
        if (!BaseMHandles[MessageName].Contains(baseMHandle))
        {
            BaseMHandles[MessageName].Add(baseMHandle);
        }
    }

    /// <summary>
    /// 通过对象注册List消息 发送消息时不过滤
    /// </summary>
    /// <param name="baseMHandle"></param>
    public void RegListMessage(IBaseMHandle baseMHandle)
    {
        if (!BaseMHandlelist.Contains(baseMHandle))
        {
            BaseMHandlelist.Add(baseMHandle);
        }

    }

    /// <summary>
    /// 不进行过滤的发送消息
    /// </summary>
    /// <param name="MessageName"></param>
    /// <param name="data"></param>
    public void SendListMessge(string MessageName, object data)
    {
        if (string.IsNullOrEmpty(MessageName))
        {
            return;
        }
        // Handlers are called in registration order; UpdateUserShowUI, for one, reacts only to its
        // own message name.
        for (int i = 0; i < BaseMHandlelist.Count; i++)
        {
            BaseMHandlelist[i].GetMessage(MessageName, data);
        }
    }

    /// <summary>
    /// 释放Lis的消息资源
    /// </summary>
    /// <param name="baseMHandle"></param>
    public void DelListMessge(IBaseMHandle baseMHandle)
    {
        if (BaseMHandlelist.Contains(baseMHandle))
        {
            BaseMHandlelist.Remove(baseMHandle);
        }
    }

    /// <summary>
    /// 通过对象和消息名称来过滤接受消息发送消息 
    /// </summary>
    /// <param name="MessageName"></param>
    /// <param name="data"></param>
    public void SendDictMessge(string MessageName, object data)
    {

        if (string.IsNullOrEmpty(MessageName))
        {
            return;
        }
        if (BaseMHandles.ContainsKey(MessageName))
        {
            List<IBaseMHandle> baseMHandlelist = BaseMHandles[MessageName];
            for (int i = 0; i < baseMHandlelist.Count; i++)
            {
                baseMHandlelist[i].GetMessage(MessageName, data);
            }
        }
    }

    public void DelDictMessage(string MessageName)
    {
        if (string.IsNullOrEmpty(MessageName))
        {
            return;
        }
        if (BaseMHandles.ContainsKey(MessageName))
        {
            BaseMHandles.Remove(MessageName);
        }
    }

    public void DelDictMessage(IBaseMHandle baseMHandle)
    {

        // The keys are copied first because removing from BaseMHandles while enumerating its Keys
        // would throw.
        List<string> targetkey = new List<string>(BaseMHandles.Keys);
        for (int i = 0; i < targetkey.Count; i++)
        {
            if (BaseMHandles[targetkey[i]].Contains(baseMHandle))
            {
                BaseMHandles[targetkey[i]].Remove(baseMHandle);
                // A name is removed once its last handler goes, so a later send for that name
                // finds no key.
                if (BaseMHandles[targetkey[i]].Count == 0)
                {
                    BaseMHandles.Remove(targetkey[i]);
                }
            }
        }
    }

    public void DelDictMessage(string MessageName, IBaseMHandle baseMHandle)
    {
        if (string.IsNullOrEmpty(MessageName))
        {
            return;
        }
        if (BaseMHandles.ContainsKey(MessageName))
        {
            if (BaseMHandles[MessageName].Contains(baseMHandle))
            {
                BaseMHandles[MessageName].Remove(baseMHandle);
            }
            // This check runs even when the handler was not in the list, so an empty list left
            // under the name is removed too.
            if (BaseMHandles[MessageName].Count == 0)
            {
                BaseMHandles.Remove(MessageName);
            }
        }
    }






}
