/*
 * Loads the user profile from a JSON file whose path is split into a directory and a file name. If
 * the file exists, its fields are parsed into this object. Otherwise the current values are
 * serialized and written out through SaveInfoToLocal.
 */
using System;
using LitJson;
using UnityEngine;



public class JsonUserData : FUserData
{
 

    public JsonUserData()
    {
        
    }
    public override void Initional( System.Object data)
    {
        string _path = (string)data;
        // Example: "Data/user.json" gives directory "Data" and file "user.json". A path without
        // "/" gives -1, and Substring throws.
        int lastindex = _path.LastIndexOf("/");
        string str = _path.Substring(0, lastindex);
        string end = _path.Substring(lastindex + 1, _path.Length - lastindex - 1);
		path=_path;
        loaddir = new LoadDir(str);
        loaddir.loadRes<LoadFile>(end);
        if (loaddir.IsFileExist(end))
        {
            string TextString = (string)loaddir.loadsingleObj<LoadObjTxt>(end, end);

            Debug.Log(TextString);
            JsonData jsdata = JsonMapper.ToObject(TextString);

            // Each key must be present in the JSON and numeric fields must parse, or an exception
            // is thrown.
            _Name = jsdata["Name"].ToString();
            EngineId = int.Parse(jsdata["EngineId"].ToString());
            UserID = int.Parse(jsdata["UserID"].ToString());
            Grades = int.Parse(jsdata["Grades"].ToString());
            EmpiricalValue = double.Parse(jsdata["EmpiricalValue"].ToString());
            Coins = int.Parse(jsdata["Coins"].ToString());
            JsonData Prodata = jsdata["Props"];
            int count = Prodata.Count;
            for (int i = 0; i < count; i++)
            {
            }
            Debug.Log("Props"+Props.Count);

        }
        else
        {
            string jsonstr = JsonMapper.ToJson(this);
            if (string.IsNullOrEmpty(jsonstr))
            {
                return;
            }
            SaveInfoToLocal();
        }
    }
    public override void SaveInfoToLocal()
    {
        // The whole object is serialized again and written as UTF-8 to the path stored during
        // Initional.
        string jsonstr = JsonMapper.ToJson(this);
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(jsonstr);
        ConfigTable.WriteLocal(bytes, 0,path);
    }
}
