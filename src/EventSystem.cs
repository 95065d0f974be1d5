/*
 * Keeps a table from event names to synchronized lists of delegates, and lets callers add, remove,
 * check and fire listeners by name. Init sets instance to this object and creates the table, so it
 * must run before any other call. Every register, delete and dispatch method locks on instance and
 * goes through instance.map. Listeners of all delegate kinds share one list per name. Each
 * dispatch method casts every entry to the one delegate type it expects, so a name whose list
 * mixes kinds throws InvalidCastException when it is fired.
 */
using UnityEngine;
using System.Collections;

public class EventSystem : ISystem
{
    /// <summary>
    /// Key is the event name; value is an ArrayList.Synchronized list of delegates of any of the
    /// types declared below.
    /// </summary>
    private Hashtable map;

    /// <summary>
    /// Set to this in Init; serves both as the lock object and as the route to map in every method
    /// below.
    /// </summary>
    EventSystem instance;

    public delegate void Callback(object target);

    public delegate void Callbacks(object[] targets);

    /// <summary>
    /// Listener type that returns a value; it is stored by registerEventR and called by
    /// dispatchEventR.
    /// </summary>
    public delegate object CallbacksO(params object[] targets);

    public delegate object[] CallbacksOs(params object[] targets);

    public EventSystem()
    {

    }

    public override void Init()
    {
        instance = this;
        map = new Hashtable();
    }

    public override void Dispose()
    {
        map.Clear();
    }

    /// <summary>
    /// Creates an empty listener list only when the name is absent. After this, IsExistType reports
    /// true while IsExistEvent still reports false.
    /// </summary>
    public virtual void registerEvent(string type)
    {
        lock (instance)
        {
            if (!instance.map.Contains(type))
            {
                instance.map.Add(type, ArrayList.Synchronized(new ArrayList()));
            }
        }
    }

    /// <summary>
    /// 注册事件
    /// </summary>
    /// <param name="type"></param>
    /// <param name="callback"></param>
    public virtual void registerEvent(string type, Callback callback)
    {
        lock (instance)
        {
            if (!instance.map.Contains(type))
            {
                instance.map.Add(type, ArrayList.Synchronized(new ArrayList()));
            }

            ArrayList array = (ArrayList)instance.map[type];
            // Contains compares delegates by method and target, so registering the same handler
            // twice keeps a single entry.
            if (!array.Contains(callback))
            {
                array.Add(callback);
            }
        }
    }

    public virtual void registerEvent(string type, Callbacks callbacks)
    {
        lock (instance)
        {
            if (!instance.map.Contains(type))
            {
                instance.map.Add(type, ArrayList.Synchronized(new ArrayList()));
            }

            ArrayList array = (ArrayList)instance.map[type];
            if (!array.Contains(callbacks))
            {
                array.Add(callbacks);
            }
        }
    }

    public virtual void registerEventR(string type, CallbacksO callback)
    {
        lock (instance)
        {
            if (!instance.map.Contains(type))
            {
                instance.map.Add(type, ArrayList.Synchronized(new ArrayList()));
            }

            ArrayList array = (ArrayList)instance.map[type];
            if (!array.Contains(callback))
            {
                array.Add(callback);
            }
        }
    }

    /// <summary>
    /// 删除事件
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public virtual int deleteEvent(string type)
    {
        lock (instance)
        {
            ArrayList array = null;

            if (instance.map.Contains(type))
            {
                array = (ArrayList)instance.map[type];
                // Clearing leaves Count at 0, so the name is always removed and the method returns
                // 0 whether or not the name existed.
                array.Clear();

                if (array.Count == 0)
                {
                    instance.map.Remove(type);
                }
            }
            return array == null ? 0 : array.Count;
        }
    }

    public virtual int deleteEvent(string type, Callback callback)
    {
        lock (instance)
        {
            ArrayList array = null;

            if (instance.map.Contains(type))
            {
                array = (ArrayList)instance.map[type];
                // Remove drops the first matching delegate. When that empties the list, the name
                // goes too and IsExistType turns false. With three listeners, removing one returns
                // 2.
                array.Remove(callback);

                if (array.Count == 0)
                {
                    instance.map.Remove(type);
                }
            }
            return array == null ? 0 : array.Count;
        }
    }

    /// <summary>
    /// 派发事件
    /// </summary>
    /// <param name="type"></param>
    /// <param name="data"></param>
    protected virtual void dispatchEventone(string type, object data)
    {
        // Listeners run while the lock is held, on the caller's thread.
        lock (instance)
        {
            if (instance.map.Contains(type))
            {
                ArrayList array = (ArrayList)instance.map[type];

                for (int i = 0; i < array.Count; i++)
                {
                    Callback callback = (Callback)array[i];
                    callback(data);
                }
            }
        }
    }

    public virtual void dispatchEvent(string type, params object[] data)
    {

        // The argument count picks the listener type. Two or more arguments go as the whole array
        // to Callbacks listeners. Zero or one argument goes as a single value to Callback
        // listeners. dispatchEvent("x", a, b) calls Callbacks with [a, b]; dispatchEvent("x", a)
        // calls Callback with a. A literal null binds to the params array itself, so data is null
        // here and listeners get null.
        if (data != null && data.Length > 1)
        {
            lock (instance)
            {
                if (instance.map.Contains(type))
                {
                    ArrayList array = (ArrayList)instance.map[type];

                    for (int i = 0; i < array.Count; i++)
                    {
                        Callbacks callback = (Callbacks)array[i];
                        callback(data);
                    }
                }
            }
        }
        else
        {
            object _data = data == null ? null : (data.Length == 0 ? null : data[0]);
            dispatchEventone(type, _data);
        }
    }

    public virtual object dispatchEventR(string type, params object[] data)
    {
        lock (instance)
        {
            if (instance.map.Contains(type))
            {
                ArrayList array = (ArrayList)instance.map[type];
                // The loop body returns on its first pass. Only the first registered CallbacksO
                // listener runs, and its result is returned. An absent name or an empty list falls
                // through to null.
                for (int i = 0; i < array.Count; )
                {
                    CallbacksO callback = (CallbacksO)array[i];
                    return callback(data);
                }
            }
        }
        return null;
    }
    public virtual bool IsExistType(string type)
    {
        // Reads map without taking the lock, unlike the register, delete and dispatch methods.
        return instance.map.Contains(type);
    }

    public virtual bool IsExistEvent(string type)
    {
        bool isEx = false;
        if (instance.map.Contains(type))
        {
            ArrayList array = (ArrayList)instance.map[type];
            if (array.Count > 0)
            {
                isEx = true;
            }
        }
        return isEx;
    }
}
