/*
 * Holds static state shared by the login flow: device-derived default credentials, auto-login and
 * auto-register flags, the local data version compared with the server on login, and the last
 * account and password kept in PlayerPrefs. The static initializers read the device identifier
 * when the class is first accessed.
 */
using UnityEngine;
using MobaCommon.Dto;

public class GameData {

    public static PlayerDto Player;
    public static int rankitemCount = 50;

    /// <summary>
    /// autoAccount and lasName hold the same device hash as text. The int arithmetic wraps on
    /// overflow, so the text may begin with a minus sign.
    /// </summary>
    public static string autoAccount = DeviceHash().ToString();
    public static string autoPassword = "123456";

    public static string lasName = DeviceHash().ToString();

    // 设备号的哈希：string.GetHashCode 每次运行都不同，这个每次都一样
    static int DeviceHash() { int h = 0; foreach (char c in SystemInfo.deviceUniqueIdentifier) h = h * 31 + c; return h; }
    public static string firstUserName = "比利_";

    /// <summary>
    /// 是否为首次启动
    /// </summary>
    private static bool _isFirstLogion = false;
    
    public static bool isFirstLogion
    {
        get { return _isFirstLogion; }
        set
        {
            _isFirstLogion = value;
        }
    }
    
    /// <summary>
    /// 是否自动登录
    /// </summary>
    private static bool _isAutoLogion = true;
    
    public static bool isAutoLogion
    {
        get { return _isAutoLogion; }
        set
        {
            _isAutoLogion = value;
        }
    }
    
    /// <summary>
    /// 是否自动注册
    /// </summary>
    private static bool _isAutoRegist = false;
    
    public static bool isAutoRegist
    {
        get { return _isAutoRegist; }
        set
        {
            _isAutoRegist = value;
        }
    }
    
    /// <summary>
    /// 本地数据版本
    /// </summary>
    private static int _localDataVersion = 1;
    
    /// <summary>
    /// Starts at 1 on each run. UserLogin raises it to the server version when that is higher, and
    /// otherwise pushes it to the server.
    /// </summary>
    public static int localDataVersion
    {
        get { return _localDataVersion; }
        set
        {
            _localDataVersion = value;
        }
    }
    
    public static void SaveLocalAccountAndPwd(string account, string pwd)
    {
        localAccount = account;
        localPwd = pwd;
    }
    
    /// <summary>
    /// Backed by PlayerPrefs, so the value survives restarts; reads return an empty string when
    /// nothing has been saved.
    /// </summary>
    public static string localAccount
    {
        set{ PlayerPrefs.SetString("localAccount", value); }
        get{ return PlayerPrefs.GetString("localAccount", string.Empty); }
    }
    
    public static string localPwd
    {
        set{ PlayerPrefs.SetString("localPwd", value); }
        get{ return PlayerPrefs.GetString("localPwd", string.Empty); }
    }

    public static string FindSisterIpAndPort = string.Empty;

    /// <summary>
    /// Set true by BmobMgr.UserLogin after a successful login.
    /// </summary>
    public static bool isLogin = false;

}
