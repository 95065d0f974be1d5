/*
 * 放置基础处理文件(系统没有处理的都放置在这里)
 */

using System.Collections.Generic;
using UnityEngine;


public class Facade {
	protected UserSystem userSystem; 
	protected TableSys tableSystem; 
	/// <summary>
	/// Facade never assigns these three fields; a subclass must set them. eventSystem in particular
	/// must be set before Init or Dispose runs.
	/// </summary>
	protected EventSystem eventSystem;

	public Facade () {
	
	}

    public string NAME { get; protected set; }

    #region    EventSystem system 
    /// <summary>
    /// 注册事件
    /// </summary>
    /// <param name="type"></param>
    public void registerEvent(string type)
    {
        eventSystem.registerEvent(type);
    }

    /// <summary>
    /// 注册事件
    /// </summary>
    /// <param name="type"></param>
    /// <param name="callback"></param>
    public void registerEvent(string type, EventSystem.Callback callback)
    {
        eventSystem.registerEvent(type, callback);
    }

    /// <summary>
    /// 注册事件
    /// </summary>
    /// <param name="type"></param>
    /// <param name="callback"></param>
    public void registerEvents(string type, EventSystem.Callbacks callback)
    {
        // Registers an array listener. It fires only when dispatchEvent receives more than one
        // argument.
        eventSystem.registerEvent(type, callback);
    }

    public void registerEventR(string type, EventSystem.CallbacksO callback)
    {
        eventSystem.registerEventR(type, callback);       
    }

    public int deleteEvent(string type)
    {
        return eventSystem.deleteEvent(type);
    }

    public int deleteEvent(string type, EventSystem.Callback callback)
    {
        return eventSystem.deleteEvent(type, callback);
    }

    public object dispatchEventR(string type, object data)
    {
        // data has static type object, so params wraps it. The CallbacksO listener receives a
        // one-element array, even when data is null or is itself an array.
        return eventSystem.dispatchEventR(type, data);
    }

    public void dispatchEvent(string type, params object[] data)
    {
        // data is already an object[], so it passes through unchanged and keeps EventSystem's rule
        // of "more than one argument means array listeners".
        eventSystem.dispatchEvent(type, data);
    }

    public bool IsExistType(string type)
    {
       return eventSystem.IsExistType(type);
    }

    public bool IsExistEvent(string type)
    {
        return eventSystem.IsExistEvent(type);
    }
    #endregion

    #region  UserSysem 
    public string GetName()
    {
        return userSystem.GetName();
    }

    public bool IsGuide
    {
        // IsGuide is the only user member that checks for a missing userSystem. It reads false and
        // ignores writes in that case; the other wrappers dereference userSystem directly.
        get { return userSystem == null ? false : userSystem.IsGuide; }
        set { if (userSystem != null)userSystem.IsGuide = value; }
    }

    public int GetGrade()
    {
        return userSystem.GetGrade();
    }

    public int GetCoins()
    {
        return userSystem.GetCoins();
    }

    public float GetEmpirical()
    {
        return userSystem.GetEmpirical();
    }

    public string[] GetPropsName()
    {
        return userSystem.GetPropsName();
    }

    public int GetPropNum(string _name)
    {
        return userSystem.GetPropNum(_name);
    }

    public void AddEmpiricalValue(float _value)
    {
        userSystem.AddEmpiricalValue(_value);
    }
	
	public void AddCoins(int _Coins)
	{
		userSystem.AddCoins(_Coins);
        // AddEmpiricalValue and others simply forward, but coin changes also raise events. A
        // positive amount fires AddCoinsEvent with a null payload and ReawardEff with the amount.
        // For AddCoins(-100), only ShowCoinsInfo fires.
        if (_Coins > 0)
        {
            this.dispatchEvent("AddCoinsEvent", null);
            this.dispatchEvent("ReawardEff", _Coins);
        }
        // Always fires, carrying the total read back after the update rather than the delta.
        this.dispatchEvent("ShowCoinsInfo",GetCoins());
	}

    public void AddGrade()
    {
        // Always passes 0 to the user system.
        userSystem.AddGrade(0);
    }

    public void UpdateName(string _name)
	{
        userSystem.UpdateName(_name);
    }

    public void UserRegistor(string _name,int userId)
    {
        userSystem.UserRegistor(_name,userId);
    }

    public void DelectProp(string prop)
    {
        userSystem.DelectProp(prop);
    }
    #endregion

    #region UserSysem 
    public object GETTableData(string TName, string keyName)
    {
        // Every table lookup here yields null (or -1 for counts) when the named table is absent.
        ITableHandle iTable = tableSystem.GetTable(TName);
        if (iTable == null)
            return null;

        return iTable.GetObjFromKey(keyName);
    }

    public object[] GETTableDatas(params object[] data)
    {
        return null;
    }

    public object[] GetQIDiffitulty(object data, int diffy)
    {
        ITableHandle iTable = tableSystem.GetTable("QuestionT");
        if (iTable == null)
            return null;
        List<object> list = new List<object>();
        // Rows are fetched by their TitleIndex column equal to data and then filtered by exact
        // difficulty. The result is null when the table or the matching rows are missing, and an
        // empty array when rows exist but none has difficulty diffy. Every row is cast to
        // QuestionsData.
        object[] objects = iTable.GETTableDatas("TitleIndex",data);
        if (objects == null || objects.Length == 0)
        {
            return null;
        }

        for (int i = 0; i < objects.Length;i++)
        {
            QuestionsData qData = (QuestionsData)objects[i];
            if (qData.difficulty == diffy)
            {
                list.Add(qData);
            }
        }

        return list.ToArray();
    }

    public int GetTableCount(string _name)
    {
        ITableHandle iTable = tableSystem.GetTable(_name);
        if (iTable == null)
            return -1;
        // The cast throws InvalidCastException when the table does not implement
        // IGetTableITemCount; the same holds for IGetTableITemFromIndex below.
        return ((IGetTableITemCount)iTable).GetTableCount();
    }

    public object GetObjFromIndex(string _name, int _index)
    {
        ITableHandle iTable = tableSystem.GetTable(_name);
        if (iTable == null)
            return null;
        return ((IGetTableITemFromIndex)iTable).GetObjFromIndex(_index);
    }
    #endregion

    #region
    public void LoadScene(string _name)
    {
        // Order before switching: restore the default music, show the loading UI, then fire
        // "Dispose" to its Callback listeners with a null payload. The scene change is requested
        // last.
        GlobalUIManager.Instance.PlayBgMusic();
        Loading.Instance.dispatchLoadingUI(true);
        dispatchEvent("Dispose", null);
        SceneManager.LoadScene(_name);
    }

    public void LoadLastScene()
    {
        GlobalUIManager.Instance.PlayBgMusic();
        Loading.Instance.dispatchLoadingUI(true);
        dispatchEvent("Dispose", null);
        SceneManager.LoadLastScene();
    }

    #endregion

    public virtual void Init()
    {
        eventSystem.Init();
    }

    public virtual void Update()
    {
		
    }


    public virtual void Dispose()
    {
        // eventSystem is disposed before the references are cleared. After this, every wrapper,
        // and a second Dispose, dereferences a null system.
        eventSystem.Dispose();
        userSystem = null;
        tableSystem = null;
        eventSystem = null;
    }
}
