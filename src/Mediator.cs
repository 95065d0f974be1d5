/*
 * A lock-guarded registry mapping names to objects. Members can be called by name through
 * reflection. Init must run first, because it creates the map.
 */
using System;
using System.Collections;
using UnityEngine;

public class Mediator: ISystem
{
    private Hashtable map;
    public static Mediator Instance;
    public Mediator() { 
    }

    public override void Init()
    {
        map = new Hashtable();
    }
    public override void Dispose()
    {
        map.Clear();
    }

    public void RegistorObject<T>(string _name, T t)
    {
        lock (this)
        {
            // The first registration for a name wins, and later ones are ignored.
            if (!map.Contains(_name))
            {
                map.Add(_name, t);
            }
        }
    }
    public T GetRegstorObject<T>(string _name)
    {
        lock (this)
        {
            T type = default(T);
            // A stored object is returned only when _name equals T's short type name, for example
            // RegistorObject("Foo", foo) with GetRegstorObject<Foo>("Foo"). Any other pairing
            // returns default(T).
            if (map.Contains(_name) && typeof(T).Name == _name)
            {
                type = (T)map[_name];
            }
            return type;
        }
    }

    public System.Object CallMethod(string _name, string methodname)
    {
        return CallMethod(_name, methodname, new System.Object[] {  });
    }
    public System.Object CallMethod(string _name, string methodname, System.Object[] data)
    {
        lock (this)
        {
            System.Object go = null;
            if (map.Contains(_name))
            {
                // The registry key is also the type name passed to Type.GetType. The stored object
                // is the target, and a static method can be reached with the same flags.
                Type t = Type.GetType(_name);
                go = t.InvokeMember(methodname, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.InvokeMethod, null, map[_name], data);
            }
            else
            {
                // Unregistered names throw instead of returning null.
                throw new MethodAccessException("方法或类名引用错误！");
            }
            return go;
        }
    }
}
