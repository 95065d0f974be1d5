/*
 * Routes AR-scene calls to managers that register themselves, and exposes the last constructed
 * instance through the static Instance. Register fills a slot chosen by the runtime type of its
 * argument. The answer-cube methods forward to the registered CubeMgr and IsAns forwards to the
 * AnsMgr, so each must be registered before its methods are called. Dispose only clears the static
 * reference.
 */
using UnityEngine;

public class ARFacade  {
    public static ARFacade Instance { get; private set; }

    
    public ARFacade(ARGameState arGameState){
        this.arGameState = arGameState;
        Instance = this;
    }

    CubeMgr ansFactory { get; set; }

    BarbetteEffMgr barbette { get; set; }

    EFFMgr effmgr { get; set; }
    AnsMgr ansmgr { get; set; }

    public ARGameState arGameState { get; private set; }

    /// <summary>
    /// 返回场上第一个答案方块     已废弃
    /// </summary>
    /// <returns></returns>
    public short ReturnFirstAnsCube () {
        return ansFactory.ReturnFirstAnsCube();
    }

    public void ClearPreQICON() {
        ansFactory.ClearPreQICON();
    }

    /// <summary>
    /// 答案方块是否存在
    /// </summary>
    /// <returns></returns>
    public bool AnsIsExist (short id) {
        return ansFactory.AnsIsExist(id);
    }

    //废弃
    public void ResAnsCube(short id,bool isbule=true) {
        ansFactory.ResAnsCube(id, isbule);
    }

    public bool IsAns(string _icon)
    {
        return ansmgr.IsANS(_icon);
    }

    public void SetZero() {
        ansFactory.SetZero();        
    }

    public void Register(object data)
    {
        // The first three checks compare exact runtime type names, so an object of a derived class
        // is not stored; the AnsMgr check uses is and accepts derived types too. Each check is
        // independent of the others.
        if( data.GetType().Name == typeof(BarbetteEffMgr).Name)
        {
            barbette = (BarbetteEffMgr)data;
        }

        if (data.GetType().Name == typeof(CubeMgr).Name)
        {
            ansFactory = (CubeMgr)data;
        }

        if (data.GetType().Name == typeof(EFFMgr).Name)
        {
            effmgr = (EFFMgr)data;
        }
        if (data is AnsMgr)
        {
            ansmgr = (AnsMgr)data;
        }
    }

    public void Dispose()
    {
        Instance = null;
    }
}
