/*
 * Holds one loaded object as content. LoadObjType is the base with empty InitObj hooks, and
 * LoadObjTxt stores text, taken from a TextAsset or decoded from bytes as UTF-8. Both overloads
 * keep the first content set and ignore later calls; the byte overload also ignores null or empty
 * input.
 */
using System;
using UnityEngine;

public class LoadObjTxt : LoadObjType
{
    public LoadObjTxt()
    {

    }
    public override void InitObj(System.Object data)
    {
        if (content == null)
        {
            TextAsset obj = (TextAsset)data;
            content = obj.text;
        }
    }
    public override void InitObj(byte[] data)
    {
        if (content != null)
            return;

        if (data == null || data.Length == 0)
            return;
        content = System.Text.Encoding.UTF8.GetString(data, 0, data.Length);
    }
}

public class LoadObjType
{
    protected System.Object content;
    public LoadObjType()
    {

    }
    public virtual void InitObj(System.Object data)
    {

    }
    public virtual void InitObj(byte[] data)
    {

    }
    public System.Object loadObj()
    {
        return content;
    }
}
