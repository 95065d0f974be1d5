/*
 * Keeps static paths for the saved user-info file and the bundled config files, and writes a byte
 * buffer from an offset to a file, creating the folder first.
 */
using UnityEngine;
using LitJson;
using System.IO;

public class ConfigTable {
    
    public static string UserInfoLocalUrl = Application.persistentDataPath + "/UserInfo.txt";//本地用户信息保存地址
    public static string UserInfoServeUrl = string.Empty;//服务器用户信息
    public static string levelInfolocalUrl = "Config/LevelConfig";//关卡本地配置地址
    public static string QuestionInfoLocalUrl = "Config/Question";//科学常识本地配置地址
    public static string IconInfoLocalUrl = "Config/Icons";
    public static string EmpiricalInfoLocalUrl = "Config/EmpiricalConfig";
    public static string IconPosuRL = "Config/IconPosConfig";
    public static void WriteLocal(byte[] buffer, int offset, string url)
    {
        FileStream fs;
        FileInfo t = new FileInfo(url);
        if (!t.Exists)
        {
            // Keeps everything up to and including the last "/", so ".../data/UserInfo.txt" gives
            // ".../data/".
            string dicUrl = url.Substring(0, url.LastIndexOf("/") + 1);
            if (!Directory.Exists(dicUrl))
            {
                Directory.CreateDirectory(dicUrl);
            }
        }
        // FileMode.Create replaces any existing file, so the old contents are lost.
        fs = new FileStream(url, FileMode.Create);
        // Writes from offset to the buffer's end: a length of 10 and an offset of 2 write 8 bytes.
        fs.Write(buffer, offset, buffer.Length - offset);
        fs.Close();
        fs.Dispose();
    }
}
