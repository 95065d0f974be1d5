/*
 * A MonoBehaviour version of the id-routing node. A call is handled locally when the id is in IDs;
 * otherwise it goes to the first node found by searching the children depth-first, then walking up
 * through the parent and its other branches. Fields are protected so subclasses can read
 * ParentNode and ChildNodes. BehaviorState carries a result back to the caller through
 * BehaviorData, which starts null.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class UIBehavior : MonoBehaviour, Behavior
{
    protected Behavior ParentNode = null;
    protected abstract void InitID();
    protected abstract void CallMethod(short id, BehaviorState BS, params object[] data);
    protected List<Behavior> ChildNodes = new List<Behavior>();
    protected List<short> IDs = new List<short>();

    /// <summary>
    /// 添加该节点的子节点，该子节点把当前节点法国来修饰自己
    /// </summary>
    /// <param name="nd"></param>
    public void RegistorChild(Behavior nd)
    {
        if (!ChildNodes.Contains(nd))
            ChildNodes.Add(nd);

    }
    /// <summary>
    /// 把当前节点附着在传进来的类上面
    /// </summary>
    /// <param name="nd"></param>
    public void RegistorParent(Behavior nd)
    {
        // Only the first parent is kept; later calls are ignored until DisConnect clears
        // ParentNode.
        if (ParentNode == null)
            ParentNode = nd;
    }

    /// <summary>
    /// 让节点去调用相应id的函数
    /// </summary>
    /// <param name="id"></param>
    /// <param name="BS"></param>
    /// <param name="data"></param>
    public void CallBehavoirMethod(short id, BehaviorState BS = null, params object[] data)
    {
        if (IDs.Contains(id))
            CallMethod(id, BS, data);
        else
        {
            Behavior nd = CallNode(id);
            if (nd != null)
                nd.CallBehavoirMethod(id, BS, data);
        }
    }
    /// <summary>
    /// 断开连接
    /// </summary>
    public void DisConnect()
    {
        if (ParentNode != null)
            ParentNode.DelChild(this);
        ParentNode = null;
        // Copied to an array because a child whose parent is this node calls DelChild here while
        // disconnecting, which would change ChildNodes mid-loop.
        foreach (var item in ChildNodes.ToArray())
            item.DisConnect();
        ChildNodes.Clear();
    }
    /// <summary>
    /// 删除子节点
    /// </summary>
    /// <param name="nd"></param>
    public void DelChild(Behavior nd)
    {
        if (ChildNodes.Contains(nd))
            ChildNodes.Remove(nd);
    }

    public Behavior CallNode(short id)
    {
        Behavior nd = CallCurNode(id);
        if (nd == null)
        {
            nd = CallChildNode(id, this);
            if (nd == null)
                nd = CallParentNode(id);
        }
        return nd;
    }


    public Behavior CallCurNode(short id)
    {
        if (IDs.Contains(id))
            return this;
        return null;
    }
    public Behavior CallChildNode(short id, Behavior _nd)
    {
        Behavior nd = null;
        foreach (var item in ChildNodes)
        {
            if (item == _nd)
                continue;
            // Each child is checked before its own subtree, so the search is depth-first in
            // registration order, and the first hit stops the loop.
            nd = item.CallCurNode(id);
            if (nd == null)
                nd = item.CallChildNode(id, this);
            if (nd != null)
                break;
        }
        return nd;
    }
    public Behavior CallParentNode(short id)
    {
        if (ParentNode == null)
            return null;
        Behavior nd = null;
        nd = ParentNode.CallCurNode(id);
        if (nd == null)
        {
            // Searching the parent's children while skipping this node covers the siblings without
            // revisiting this subtree; the walk then continues upward.
            nd = ParentNode.CallChildNode(id, this);
            if (nd == null)
                nd = ParentNode.CallParentNode(id);
        }
        return nd;
    }
}

public class BehaviorState
{
    public object BehaviorData;

    public BehaviorState()
    {
        BehaviorData = null;
    }
}
