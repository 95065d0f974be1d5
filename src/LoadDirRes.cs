/*
 * A directory loader over Unity's Resources folder. It creates one resource-backed file entry for
 * each asset under Name and can test whether an asset exists.
 */
using UnityEngine;
using System;

public class LoadDirRes : LoadDirB
{

    public LoadDirRes(string _name)
        : base(_name)
    {

    }
    public override void loadReses()
    {
        UnityEngine.Object[] objes = Resources.LoadAll<UnityEngine.Object>(Name + "/");
        for (int i = 0; i < objes.Length; i++)
        {
            LoadFileB fileRes = new LoadFileRes();
            fileRes.Initional(this);
            fileRes.Name = objes[i].name;
            // Entries are keyed by asset name, so assets sharing a name overwrite each other.
            loadfs[objes[i].name] = fileRes;
            fileRes.loadReses();
        }
    }
    public override bool IsFileExist(string _name)
    {
        bool _isexist = false;
        UnityEngine.Object _obj = Resources.Load<UnityEngine.Object>(Name + "/" + _name);
        _isexist = _obj != null;
        // The probe load is released for plain assets. GameObjects and components are excluded,
        // since Resources.UnloadAsset rejects them.
        if (_isexist && !(_obj is GameObject) && !(_obj is Component))
            Resources.UnloadAsset(_obj);
        return _isexist;
    }

}
