/*
 * XML get-or-create helpers that return a child element by name, appending a new one when absent.
 * Also a helper that runs one of two callbacks depending on whether an object is null.
 */
using System;
using UnityEngine;
using System.Xml;
public class XmlTool
{
    public static XmlElement GetXmlNode(XmlDocument doc, XmlNode parentnode, string nodename, string defaultvalue = "")
    {
        // The XmlNode indexer returns the first child element with this name, or null.
        XmlElement _data = parentnode[nodename];
        if (_data == null)
        {
            _data = NewXmlNode(doc, parentnode, nodename, defaultvalue);
        }
        return _data;
    }
    public static XmlElement GetXmlNode(ref bool issave, XmlDocument doc, XmlNode parentnode, string nodename, string defaultvalue = "")
    {
        XmlElement _data = parentnode[nodename];
        if (_data == null)
        {
            // issave is only ever set to true, when an element is created. The caller must start
            // it as false to detect changes.
            _data=GetXmlNode(doc, parentnode, nodename, defaultvalue);
            issave = true;
        }
        return _data;
    }
    public static XmlElement NewXmlNode(XmlDocument doc, XmlNode parentnode, string _name, string _value = "")
    {
            XmlElement _data = doc.CreateElement(_name);
            // An empty or null value leaves the new element without text.
            if (!string.IsNullOrEmpty(_value))
            {
                _data.InnerText = _value;
            }
            parentnode.AppendChild(_data);
            return _data;
    }
    public static void SetObjValue(System.Object obj,UnityEngine.Events.UnityAction NullCall,UnityEngine.Events.UnityAction NotNullCall)
    {
        // obj is typed as System.Object, so a destroyed Unity object still counts as non-null. A
        // null callback is simply skipped.
        if (obj!=null)
        {
            if (NotNullCall!=null)
            {
                NotNullCall();
            }
        }
        else
        {
            if (NullCall!=null)
            {
                NullCall();
            }
        }
    }
}
