/*
 * A tree of abstract nodes keyed by short id, where each id resolves to UpdateData or GetData on
 * the node whose GETID matches. CallNode searches the registered descendants depth-first, then
 * repeats the search from the parent, so a lookup can climb to the root. RegistorID and RegistorPN
 * call each other to link both directions, and each is guarded so the mutual calls stop after one
 * round.
 */
using System.Collections.Generic;
/// <summary>
/// 抽象UI节点
/// </summary>
public abstract class UINode
{
    UINode PNode;
    Dictionary<short, UINode> nodes = new Dictionary<short, UINode>();
    /// <summary>
    /// 调用节点
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public UINode CallNode(short id)
    {
        UINode target = FindInChildren(id);
        // The parent's CallNode searches this node's subtree again before climbing further; the
        // result is null when no ancestor's subtree holds the id.
        if (target == null && PNode != null)
            target = PNode.CallNode(id);
        return target;
    }
    private UINode FindInChildren(short id)
    {
        foreach (var item in nodes)
        {
            if (item.Key == id)
                return item.Value;
            UINode found = item.Value.FindInChildren(id);
            if (found != null)
                return found;
        }
        return null;
    }
    /// <summary>
    /// UI节点调用更新数据的方法
    /// </summary>
    /// <param name="id"></param>
    public void UpdateInfo(short id, params object[] data)
    {
        if (id == GETID())
        {
            UpdateData(data);
            return;
        }
        UINode n = CallNode(id);
        if (n != null)
            n.UpdateInfo(id, data);
    }
    protected abstract void UpdateData(params object[] data);


    public object GetInfo(short id, params object[] data)
    {
        if (id == GETID())
            return GetData(data);
        UINode n = CallNode(id);
        if (n != null)
            return n.GetInfo(id, data);
        return null;
    }
    protected abstract object GetData(params object[] data);
    protected abstract short GETID();



    #region 注册相关节点的方法
    /// <summary>
    /// 把子节点添加到父节点字典中
    /// </summary>
    /// <param name="nd"></param>
    public void RegistorID(UINode nd)
    {
        // A second child with an id already in use is ignored, so ids must be unique among
        // siblings.
        if (!nodes.ContainsKey(nd.GETID()))
        {
            nodes[nd.GETID()] = nd;
            nd.RegistorPN(this);
        }
    }
    /// <summary>
    /// 指定该节点的父节点
    /// </summary>
    /// <param name="nd"></param>
    public void RegistorPN(UINode nd)
    {
        if (PNode == null)
        {
            PNode = nd;
            nd.RegistorID(this);
        }
    }
    #endregion
}
