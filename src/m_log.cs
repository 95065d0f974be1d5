/*
 * Collects log lines in a static dictionary keyed by name, created the first time Info is read.
 * logquetionInfo joins each key's lines with no separator and writes the result to a text file
 * named after the key in a fixed folder, skipping keys whose joined text is empty. Dispose empties
 * the dictionary.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;  //在IO模型中的路径操作用到的命名空间  
//记得在要用的地方加载m_log.Info[key].Add(""),key为Script文件下的keyName
public class m_log
{
   

    static Dictionary<string, List<string>> _info;
    public static Dictionary<string, List<string>> Info
    {
        get
        {
            if (_info == null)
            {
                _info = new Dictionary<string, System.Collections.Generic.List<string>>();
            }
            return _info;
        }
    }


    /// <summary>
    /// 输出log
    /// </summary>
    public static void logquetionInfo()
    {
      
        foreach (KeyValuePair<string, List<string>> va in Info)
        {
            string tempStr = string.Empty;
            for (int i = 0; i < va.Value.Count; i++)
            {
                tempStr += va.Value[i];
            }
            if (!string.IsNullOrEmpty(tempStr))
                writelog(tempStr, "E:/ARFindSomething/_ARFindSomething/" + va.Key + ".txt");
  }
    }
    #region 将图片信息写入log

    private static void writelog(string log, string path)
    {
        StreamWriter sw;
        FileInfo t = new FileInfo(path);
        // Deleting first makes the file hold only this call's text.
        if (t.Exists)
        {
            t.Delete();
        }
        t.Directory.Create();
        sw = t.CreateText();

        sw.Write(log);
        //关闭流
        sw.Close();
    }
    #endregion
    public static void Dispose(){
        if (_info != null)
            _info.Clear();
    }
}
