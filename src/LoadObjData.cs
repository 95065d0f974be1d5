using System;
using UnityEngine;

/// <summary>
/// 文件对象数据,Unity内部只读文件只需要提供文件名不需要路径
/// </summary>
public class LoadObjData
{
	public string Name;
	//为了兼容AssetBundle和WWW所以需设置多个content属性	
	//注意读取内容只可以读取这里的属性，便于外部调用面向LoadObjType类设计
	protected object datao;
	protected byte[] datad;
	protected LoadObjType content;
	

	public LoadObjData ()
	{
	}

	/// <summary>
	/// 初始化文件信息
	/// </summary>
	public void Initional (string _name)
	{		
		Name = _name;
	}

	/// <summary>
	/// 赋值文件资源
	/// </summary>
	/// <param name="_content">Content.</param>
	public virtual void loadRes (object _content)
	{
		//WWW加载失败会产生空对象
		datao = _content;
	}

	public virtual void loadRes (byte[] _content)
	{
		datad = _content;
	}
	
	//转换类型
	/// <summary>
	/// 将整个文件作为一个类型返回
	/// 	//注意读取内容只可以读取这里的属性，便于外部调用面向LoadObjType类设计
	///    	//为了兼容AssetBundle和WWW所以需设置多个content属性
	/// </summary>
	public object loadObj<T> () where T : LoadObjType, new()
	{
		if (content == null) {
			content = System.Activator.CreateInstance<T> ();
			if (datao != null)
				content.InitObj (datao);
			else if (datad != null && datad.Length > 0)
				content.InitObj (datad);
		}
		
		return content.loadObj ();
	}
	
	/// <summary>
	/// 释放资源
	/// </summary>
	public virtual void Dispose ()
	{
		content = null;
	}
}
