/*
 * A file loader backed by an AssetBundle read from loaddir.Name/Name. It opens the bundle on load,
 * fetches assets by name, and unloads the bundle on Dispose.
 */
using UnityEngine;
using System;

public class LoadFieBundle : LoadFileB {

    private AssetBundle bundle;
    public LoadFieBundle()
        : base()
    {

    }
    public override void loadReses()
    {
        base.loadReses();

        string _bundlePath = loaddir.Name + "/" + Name;
        bundle = AssetBundle.LoadFromFile(_bundlePath);
    }

    public override void loadRes(string _name)
    {
        string _bundlePath = loaddir.Name + "/" + Name;
        // _name is ignored; the bundle path comes from the directory and this file's own Name.
        bundle = AssetBundle.LoadFromFile(_bundlePath);
    }

    public override System.Object loadObj<T>(string _name)
    {
        if (bundle != null)
        {
            // Returns null when no asset has that name or the asset is not a T.
            T obj = (bundle.LoadAsset(_name)) as T;

            return obj;
        }
        return null;
    }

    protected override byte[] Loadbytes()
    {
        return null;
    }

    public override void Dispose()
    {
        base.Dispose();
        if (bundle != null)
        {
            // Unload(true) also destroys every asset already loaded from this bundle.
            bundle.Unload(true);
            bundle = null;
        }
    }
}
