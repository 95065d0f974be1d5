/*
 * Wraps the Bmob SDK for account sign-up, login, profile saving and leaderboard queries, and
 * reports each outcome through optional success and failure callbacks. Awake must run first,
 * because it publishes the singleton and fetches the BmobUnity component that the network methods
 * call. Those methods read or replace one shared userData. Login fills it with the server copy,
 * whose objectId and sessionToken updateData later needs. SDK error messages go through
 * getJsonData, which pulls the first brace-delimited JSON block out of the text for getError,
 * getErrorCode and GetAttribute.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using System;
using cn.bmob.tools;
using cn.bmob.io;
using cn.bmob.http;
using cn.bmob.api;
using cn.bmob.exception;

public class BmobMgr : MonoBehaviour
{
    /// <summary>
    /// Set only in Awake, so it stays null until this component has awoken, and a second BmobMgr
    /// would overwrite it.
    /// </summary>
    static BmobMgr _instance;
    public static BmobMgr Instance
    {
        get
        {
            return _instance;
        }
    }

    BmobUnity _bmobUnity;
    public BmobUnity bmobUnity
    {
        get { return _bmobUnity; }
    }

    BmobUserData _userData;
    public BmobUserData userData
    {
        get { return _userData; }
        set { _userData = value; }
    }

    /// <summary>
    /// Needs a BmobUnity component on the same GameObject; otherwise _bmobUnity is null and the SDK
    /// calls below cannot run.
    /// </summary>
    void Awake()
    {
        _userData = new BmobUserData();
        _instance = this;
        _bmobUnity = GetComponent<BmobUnity>();
    }
    // Use this for initialization
    void Start()
    {

    }

    #region cal method
    /// <summary>
    /// 注册
    /// </summary>
    public void UserRegist(string userName, string password, System.Action registFail = null, System.Action registSuccess = null)
    {
        // Writes into the shared userData instead of a new object. init then resets name, grade,
        // exp, coin and level and sets version to 0 before the signup request goes out.
        userData.username = userName;
        userData.password = password;
        userData.init();

        _bmobUnity.Signup(userData, (BmobUserData resp, BmobException exception) =>
        {
            if (exception != null)
            {
                // The message is parsed for logging only; when it carries no JSON block, the whole
                // message becomes the error text and the code is 0.
                string error = getError(exception.Message);
                int errorCode = getErrorCode(exception.Message);
                print("注册失败, 失败原因为： " + error + "  " + errorCode);
                print("注册失败, 失败原因为： " + GetAttribute(exception.Message, "code"));

                if (registFail != null) registFail.Invoke();

                return;
            }

            if (registSuccess != null) registSuccess.Invoke();

            print("注册成功 ");
        });
    }

    /// <summary>
    /// 登录
    /// </summary>
    public void UserLogin(string userName, string password, System.Action loginFail = null, System.Action loginSuccess = null)
    {
        Instance.bmobUnity.Login<BmobUserData>(userName, password, (BmobUserData resp, BmobException exception) =>
        {
            if (exception != null)
            {
                print("登录失败, 失败原因为： " + exception.Message);
                PromptMgr.Instance.ShowPrompt("登录失败, 失败原因为：" + getError(exception.Message), 3.5f);

                if (loginFail != null) loginFail.Invoke();

                return;
            }

            PromptMgr.Instance.ShowPrompt("登录成功", 2f);
            Debug.Log("登录成功");

            // Credentials are saved to PlayerPrefs only after a successful login.
            GameData.SaveLocalAccountAndPwd(userName, password);

            // Replaces the shared userData with the server copy, which carries the objectId and
            // sessionToken that updateData sends.
            userData = resp;

            if (userData.version == null)
                userData.version = 1;

            // The higher version wins, and a missing server version counts as 1. For example, with
            // server 3 and local 5, the server copy is set to 5 and pushed through updateData.
            // With server 5 and local 3, the local version becomes 5 and nothing is sent.
            if (int.Parse(userData.version.ToString()) >= GameData.localDataVersion)
            {
                GameData.localDataVersion = int.Parse(userData.version.ToString());
            }
            else
            {
                userData.version = GameData.localDataVersion;
                // Called without callbacks, so its result only reaches the log.
                updateData();
            }

            GameData.isLogin = true;
            if (loginSuccess != null) loginSuccess.Invoke();
        });
    }

    /// <summary>
    /// 更新数据
    /// </summary>
    public void updateData(System.Action updateFail = null, System.Action updateSuccess = null)
    {
        // Needs a userData that holds the objectId and sessionToken of a logged-in user, as
        // UserLogin sets them. The whole record is serialized through BmobUserData.write.
        Instance.bmobUnity.UpdateUser(userData.objectId, userData, userData.sessionToken, (cn.bmob.response.UpdateCallbackData resp, BmobException exception) =>
        {
            if (exception != null)
            {
                print("修改失败, 失败原因为： " + exception.Message);
                if (updateFail != null) updateFail.Invoke();

                return;
            }

            if (updateSuccess != null) updateSuccess.Invoke();
            print("修改成功, @" + resp.updatedAt);
        });
    }

    public List<BmobUserData> rankOrderCoin = new List<BmobUserData>();
    public List<BmobUser> rankOrderExp = new List<BmobUser>();
    public List<BmobUser> rankOrderGrade = new List<BmobUser>();

    /// <summary>
    /// Fetches up to number rows of the _User table, sorted descending by the column named in
    /// _querryType. The failure callback receives the raw exception message.
    /// </summary>
    public void FindQueryWithCount(QuerryType _querryType, int number, System.Action<QuerryType, List<BmobUserData>> _querySuccess = null, System.Action<string> _queryFailed = null)
    {
        BmobQuery bq = new BmobQuery();
        bq.Limit(number);
        bq.OrderByDescending(_querryType.column);
        bmobUnity.Find<BmobUserData>("_User", bq, (cn.bmob.response.QueryCallbackData<BmobUserData> resp, BmobException exception) =>
        {
            if (exception != null)
            {
                if (_queryFailed != null) _queryFailed.Invoke(exception.Message);
                UnityEngine.Debug.Log("查询失败, 失败原因为： " + exception.Message);
                return;
            }
            //获取查询到的集合
            List<BmobUserData> tabList = resp.results;
            // Stored in rankOrderCoin whichever column was sorted, and it replaces the previous
            // list.
            rankOrderCoin = resp.results;

            //查询满足条件的总数
            BmobInt count = resp.count;
            UnityEngine.Debug.Log("满足条件的对象个数为： " + count);
            foreach (BmobUserData gameScore in tabList)
            {
                UnityEngine.Debug.Log("获取到的 ： " + gameScore.name + " " + gameScore.grade);
            }
            // _querryType is passed back with the list, so the caller can tell which ordering
            // produced it.
            if (_querySuccess != null) _querySuccess.Invoke(_querryType, resp.results);
        });
    }

    /// <summary>
    /// Runs the same query as FindQueryWithCount but takes no failure callback: on error it only
    /// logs, and _querySuccess is not called.
    /// </summary>
    public void FindQueryWithCount2(QuerryType _querryType, int number, System.Action<QuerryType, List<BmobUserData>> _querySuccess = null)
    {
        BmobQuery bq = new BmobQuery();
        bq.Limit(number);
        bq.OrderByDescending(_querryType.column);
        bmobUnity.Find<BmobUserData>("_User", bq, (cn.bmob.response.QueryCallbackData<BmobUserData> resp, BmobException exception) =>
        {
            if (exception != null)
            {
                UnityEngine.Debug.Log("查询失败, 失败原因为： " + exception.Message);
                return;
            }
            //获取查询到的集合
            List<BmobUserData> tabList = resp.results;
            rankOrderCoin = resp.results;

            //查询满足条件的总数
            BmobInt count = resp.count;
            UnityEngine.Debug.Log("满足条件的对象个数为： " + count);
            foreach (BmobUserData gameScore in tabList)
            {
                UnityEngine.Debug.Log("获取到的 ： " + gameScore.name + " " + gameScore.grade);
            }
            if (_querySuccess != null) _querySuccess.Invoke(_querryType, resp.results);
        });
    }

    public string getError(string exception)
    {
        JsonData jsonData = getJsonData(exception);
        return jsonData["error"].ToString();
    }

    public int getErrorCode(string exception)
    {
        JsonData jsonData = getJsonData(exception);
        return (int)jsonData["code"];
    }

    public string GetAttribute(string exception, string attribute)
    {
        JsonData jsonData = getJsonData(exception);
        if (jsonData[attribute].ToString() != null)
            return jsonData[attribute].ToString();
        else
            return null;
    }

    /// <summary>
    /// Splits on both brace characters and parses only the text between the first '{' and the next
    /// brace, wrapped in braces again. For example, fail {"code":1,"error":"x"} splits into "fail
    /// ", the inner pairs and an empty tail, which gives code 1 and error x. A message with no
    /// brace splits into one piece, so an object holding the whole message and code 0 is returned
    /// instead.
    /// </summary>
    JsonData getJsonData(string exception)
    {
        string[] exceptionArr = exception.Split('{', '}');
        JsonData jsonData = null;
        if (exceptionArr.Length < 2)
        {
            jsonData = new JsonData();
            jsonData["error"] = exception;
            jsonData["code"] = 0;
            return jsonData;
        }
        jsonData = JsonMapper.ToObject("{" + exceptionArr[1] + "}");

        return jsonData;
    }
    #endregion

}
