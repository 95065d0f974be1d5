/*
 * Base classes for a folder and file resource cache: LoadDirB keys LoadFileB objects by file name,
 * and each LoadFileB keys LoadObjData entries by object name. Lookups run folder, then file, then
 * object. loadsingleObj creates a file entry on first request, but only when IsFileExist reports
 * the file exists, which the base class never does. LoadFileB.Initional(LoadDirB) must run before
 * its object methods, since it creates the object dictionary. DownloadB only holds one download's
 * paths and bytes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// 本地单次下载类
/// </summary>
public class DownloadB
{
	public float progress;
	public string Name;
	public string localurl;
	public string serveurl;
	public byte[] buffer;
	public byte[] content;
}

/// <summary>
/// 文件夹数据类
/// </summary>
public class LoadDirB
{
	public string Name;
	protected Dictionary<string, LoadFileB> loadfs;
	/// <summary>
	/// Leaves loadfs null, so FileCount, files and the load methods throw until a subclass sets it.
	/// </summary>
	public LoadDirB()
	{
	}

	/// <summary>
	/// 文件夹路径
	/// </summary>
	public LoadDirB(string _name)
	{
		Name = _name;
		loadfs = new Dictionary<string, LoadFileB>();
	}

	/// <summary>
	/// 返回下载文件个数
	/// </summary>
	public int FileCount
	{
		get { return loadfs.Count; }
	}

	/// <summary>
	/// 返回下载文件名字列表
	/// </summary>
	public List<string> files
	{
		get { return new List<string>(loadfs.Keys); }
	}

	/// <summary>
	/// 加载文件夹下文件中的对象
	/// </summary>
	public virtual void loadRes<T>(string _name, string objname) where T : LoadFileB, new()
	{
		// A name already cached is left as it is, so a second call with another objname adds
		// nothing to the existing file entry.
		if (!loadfs.ContainsKey(_name) && IsFileExist(_name))
		{
			LoadFileB _ld = System.Activator.CreateInstance<T>();
			_ld.Initional(this);
			_ld.Name = _name;
			_ld.loadRes(objname);
			loadfs.Add(_name, _ld);
		}
	}

	/// <summary>
	/// 加载文件夹下并获取文件中的所有对象
	/// </summary>
	public virtual void loadRes<T>(string _name) where T : LoadFileB, new()
	{
		if (!loadfs.ContainsKey(_name) && IsFileExist(_name))
		{
			LoadFileB _ld = System.Activator.CreateInstance<T>();
			_ld.Initional(this);
			_ld.Name = _name;
			_ld.loadReses();
			loadfs.Add(_name, _ld);
		}
	}

	/// <summary>
	/// 加载文件夹下并获取文件中的所有对象
	/// </summary>
	public virtual void loadReses()
	{
		loadfs.Clear();
	}

    /// <summary>
    /// 读取文件夹下的文件内容
    /// </summary>
    /// <returns></returns>
    public virtual object loadsingleObj<T>(string filename,string objname) where T : LoadObjType, new()
    {
        if (loadfs.ContainsKey(filename))
            return loadfs[filename].loadObj<T>(objname);
        else if(IsFileExist(filename))
        {
            // The file is not cached yet and exists, so loadRes adds it and the recursive call
            // then takes the first branch.
            loadRes<LoadFileB>(filename,objname);
            return loadsingleObj<T>(filename, objname) ;
        }
        return null;
        
    }

    /// <summary>
    /// 释放内存
    /// </summary>
    public virtual void Dispose()
	{
		foreach (LoadFileB l in loadfs.Values)
			l.Dispose();
    }

    public virtual bool IsFileExist(string _name)
    {
        return false;
    }
}

/// <summary>
/// 文件信息类
/// </summary>
public class LoadFileB
{
    public string Name;
    public string localurl;
    protected Dictionary<string, LoadObjData> _loadObj;
    protected LoadDirB loaddir;
    protected DownloadB download;

    public void Initional(LoadDirB _loaddir)
    {
        loaddir = _loaddir;
        _loadObj = new Dictionary<string, LoadObjData>();
    }

    /// <summary>
    /// 加载指定文件中的对象
    /// </summary>
    /// <param name="_name"></param>
    public virtual void loadRes(string _name)
    {
        if (!_loadObj.ContainsKey(_name))
        {
            LoadObjData _lod = null;
            // Records the name with a null entry; loadObj returns null for it until a subclass
            // stores real data.
            _loadObj.Add(_name, _lod);
        }
    }

    /// <summary>
    /// 加载文件中的所有对象
    /// </summary>
    public virtual void loadReses()
    {
        _loadObj.Clear();
    }

    //读取文件中的内容
    public virtual object loadObj<T>(string _name) where T : LoadObjType, new()
    {
        if (_loadObj.ContainsKey(_name))
        {
            LoadObjData data = _loadObj[_name];
            if (data == null)
                return null;
            return data.loadObj<T>();
        }
        return null;
    }

    /// <summary>
    /// 字节流读取文件信息
    /// </summary>
    /// <returns></returns>
    protected virtual byte[] Loadbytes()
    {
        // Reads the whole file, found by joining the folder's Name and this file's Name with '/',
        // into a buffer sized to the stream length.
        FileStream fs = File.OpenRead(loaddir.Name + "/" + Name);//读取指定路径下的文件信息
        byte[] buffer = new byte[fs.Length];
        fs.Read(buffer, 0, buffer.Length);
        fs.Seek(0, SeekOrigin.Begin);
        fs.Dispose();
        fs.Close();
        return buffer;
    }

    /// <summary>
    /// 初始化本地下载
    /// </summary>
    public virtual void Initional(string localurl,string serveurl)
    {
        download = new DownloadB();
        download.localurl = localurl;
        download.serveurl = serveurl;
    }

    /// <summary>
    /// 内存释放
    /// </summary>
    public virtual void Dispose()
    {
        foreach (LoadObjData l in _loadObj.Values)
            l.Dispose();
    }
}
