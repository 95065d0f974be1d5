/*
 * Holds static server addresses and local settings paths under Application.persistentDataPath,
 * plus helpers that build file URLs and read or write whole text files. The read helpers return
 * null when the file is missing, and WriteLocalCfg replaces a file's contents instead of appending
 * to them. Each helper opens and closes its own streams, so calls share no state.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

public class Config
{
    public static string pathofpersisternt = Application.persistentDataPath;
    public const int MAX_STORY_TYPE_COUNT = 7;

    public static string IMAGEPATH = ConfigFile.ServerUrl("http://10.0.0.22/UpLoad/");
    public static string IOSIMAGEPATH = ConfigFile.ServerUrl("http://203.0.113.10/UpLoad/");
    public static string pathoftemporaryCachePath;

	public static string WEB_URL = ConfigFile.ServerUrl("http://10.0.0.22/UpLoad/UnityUpload.php");
    public static string IOSWEB_URL = ConfigFile.ServerUrl("http://203.0.113.10/UpLoad/UnityUpload.php");

	public static string LOGINPATH = ConfigFile.ServerUrl("http://203.0.113.10/");

	//配置文件路径
	public static string WEB_ROOT = ConfigFile.ServerUrl("http://203.0.113.10/beargame/");

	public static string SERVICE_TEST = ConfigFile.ServerUrl("http://203.0.113.10/beargame_dev/LocalRepository/server.php");
    //建筑面路径
    public static string LOCAL_FACE_PATH = Application.persistentDataPath + "/Resources/Settings/" + "JsonBuildingFace.txt";
    public static string WEB_FACE_PATH = WEB_ROOT + "LocalRepository/" + "JsonBuildingFace.txt";

    //服务器资源路径
    public static string LOCAL_INIT_PATH = Application.persistentDataPath + "/Resources/Settings/" + "InitJson.txt";
    public static string WEB_INIT_PATH = WEB_ROOT + "LocalRepository/" + "InitJson.txt";

	public static string LOCAL_CFG_RES_PATH = Application.persistentDataPath + "/Resources/Settings/";

	public static string LOCAL_BABY_DATA_PATH = Application.persistentDataPath + "/Resources/Settings/"+"Badydata.txt";

    /// <summary>
    /// 添加文件前缀
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public static string AddFilePrefix(string path)
    {
        if (path.IndexOf("/") == 0)
        {
            return "file://" + path;
        }
        else
        {
            return "file:///" + path;
        }
    }

	public static string[] ReadLocalCfgLines(string path){
		
		
		if (File.Exists (path)) {
			
			FileStream fs = File.OpenRead (path);
			StreamReader reader = new StreamReader (fs);
			
			List<string> cfgs = new List<string> ();
			
			// Collects every line without its line ending, so an empty file gives an empty array
			// and a missing file gives null.
			string line = reader.ReadLine ();
			do {
				if (line != null) {
					
					cfgs.Add (line);
				}
				line = reader.ReadLine ();
				
			} while(line != null);
			reader.Close();
			reader.Dispose();
			fs.Close();
			fs.Dispose();
			
			return cfgs.ToArray ();
		}
		
		return null;
		
	}
	
	/// <summary>
	/// 得到本地配置文件
	/// </summary>
	/// <param name="path"></param>
	/// <returns></returns>
	public static string ReadLocalCfg(string path)
	{
		if (File.Exists (path)) {

			FileStream fs=File.OpenRead(path);
			StreamReader reader=new StreamReader(fs);

			// Reads the file as one string, so an empty file gives an empty string rather than
			// null.
			string cfg=reader.ReadToEnd();
			reader.Close();
				reader.Dispose();
				fs.Close();
				fs.Dispose();
			
			ValnoniaDebug.Log(cfg);
			
			return cfg;
		}
		
		return null;
		
    }
    /// <summary>
    /// 写入本地配置文件
    /// </summary>
    /// <param name="path"></param>
    /// <param name="context"></param>
    public static void WriteLocalCfg(string path, string context, bool create = false)
    {
		// With create set, File.Create makes the file or empties an existing one, so the write
		// below always runs; without create, a missing file stays missing and nothing is written.
		if (create)
		{
			FileStream fss = File.Create(path);
			fss.Close();
			fss.Dispose();
		}
		
		if (File.Exists (path)) {
			
			FileStream fs=File.OpenWrite(path);
			// Truncating first stops old bytes from staying after shorter new content, as when abc
			// is written over abcdef.
			fs.SetLength(0);
			StreamWriter streamWriter=new StreamWriter(fs);
			streamWriter.Write(context);
			streamWriter.Close();
				streamWriter.Dispose();
				fs.Close();
				fs.Dispose();
		}
		
	
    }
}
