/*
 * A file loader that reads one Resources asset at loaddir.Name/Name and caches it as LoadObjData
 * under its Name.
 */
using UnityEngine;
using System;

public class LoadFileRes : LoadFileB {

    public LoadFileRes()
        : base()
    {

    }
    public override void loadReses()
    {
        base.loadReses();
        string path = loaddir.Name + "/" + Name;
        UnityEngine.Object @object=Resources.Load(path);
        LoadObjData objdata = new LoadObjData();
        objdata.Initional(Name);
        objdata.loadRes(@object);
        _loadObj[Name] = objdata;
    }
    protected override byte[] Loadbytes()
    {
        return null;
    }
}
