/*
 * Base for data objects whose public instance properties are written and read by name through
 * reflection, matching names without regard to case.
 */
using System;



public class IData : ISystem {
	public string NAME = "IData";

	public IData () {
	}
    public virtual void AddValue(string type,object data)
    {
        System.Reflection.BindingFlags bindingFlags = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.IgnoreCase;
        System.Type t = this.GetType();
        // Case-insensitive lookup throws AmbiguousMatchException when two properties differ only
        // in case. An unknown name is ignored, and SetValue throws if data does not fit the
        // property type.
        System.Reflection.PropertyInfo property = t.GetProperty(type, bindingFlags);
        if (property != null)
        {
            property.SetValue(this, data, null);
            return;
        }
    }

    public virtual object GetValue(string type,System.Reflection.BindingFlags t = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.IgnoreCase)
    {
        Type _type = this.GetType();
        // Name and the inherited NAME both match without case: the exact name is the one meant.
        System.Reflection.PropertyInfo property = _type.GetProperty(type, t & ~System.Reflection.BindingFlags.IgnoreCase) ?? _type.GetProperty(type, t);
        if(property != null)
        {
            return property.GetValue(this, null);
        }

        // Returns null both for an unknown name and for a property whose value is null.
        return null;
    }

    public virtual void Initional(object data)
    {

    }

    public virtual bool SetAttrValue(object data)
    {
        return false;
    }
    public override void Init()
    {
        
    }

    public override void Dispose()
    {
    }
}
