/*
 * Records, per key object, a list of distinct type strings passed to registor; dispatch has an
 * empty body.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class MUIManager
{
    //key==>typeof MonoBehaviour valueList : string=>calledMethodType
    Dictionary<object, ArrayList> methodNames;
    public MUIManager()
    {
        methodNames = new Dictionary<object, ArrayList>();
    }

    public void registor(object obj, string type)
    {
        ArrayList list;
        if (!methodNames.ContainsKey(obj))
        {
            list = new ArrayList();
            methodNames[obj] = list;
        }
        else 
        {
            list = methodNames[obj];
        }
        // A duplicate string for the same key is ignored.
        if (!list.Contains(type))
        {
            list.Add(type);
        }
    }

    public void dispatch()
    {
    }
}
