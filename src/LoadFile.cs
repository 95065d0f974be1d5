/*
 * A byte-backed file loader that wraps Loadbytes output in a LoadObjData cached under the file's
 * own Name.
 */
using UnityEngine;

public class LoadFile : LoadFileB {

    public LoadFile()
        : base()
    {

    }
    public override void loadRes(string _name)
    {
        // It loads only when the requested name is this file's own name and nothing is cached yet.
        if (_name == Name && !_loadObj.ContainsKey(_name))
        {
            loadReses();
        }
    }
    public override void loadReses()
    {
        base.loadReses();
        byte[] data = Loadbytes();
        LoadObjData objdata = new LoadObjData();
        objdata.Initional(Name);
        objdata.loadRes(data);
        _loadObj[Name] = objdata;
    }
}
