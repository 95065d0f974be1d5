/*
 * Loads JSON configuration files over HTTP, caches each download as a local file and falls back to
 * that cached copy when the network is unreachable or the request fails. Read(string) checks
 * connectivity and builds the URL from WebPath plus a file name. It passes that URL through
 * ConvertNewWebPath and ServerUrl, then fetches it with GetUrltoHtml, writes the text under
 * LocalCachePath and parses it with LitJson. The three-argument Read works the other way round: it
 * uses an existing cached file first and downloads only when none exists. ReadLocalCfg is the
 * shared reader for cached files and returns null when the file is missing.
 */
using System;
using System.IO;
using LitJson;
using System.Collections.Generic;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using UnityEngine;
using Random = UnityEngine.Random;

public class ConfigFile
{
	public const string JsonManagerName = "JsonManager202012.txt";
	/// <summary>
	/// Maps each listed JsonID to a config file name.
	/// </summary>
	public static Dictionary<JsonID,string> JsonName = new Dictionary<JsonID, string>() {
		{ JsonID.UIJsonBuilding,    "UIJsonBuilding202012.txt"},
		{ JsonID.UISetting,         "UISetting.txt" },
		{ JsonID.InitJson,          "InitJson.txt" },
		{ JsonID.JsonBuildingFace,  "JsonBuildingFace.txt" },
	};

	public const string UIJsonBuilding = "AUIJsonBuilding7.txt";

	public const string UISetting = "AUISetting.txt";
	public const string InitJson = "AInitJson.txt";
	public const string JsonBuildingFace = "AJsonBuildingFace.txt";

	public const int appversion = 10;
	public const string Aliyun = "https://cdn.example/androidApp1/game/LocalRepository/AppUI/JsonManager.txt";

	public const string NewWebPath = "https://cdn.example/androidApp1/game/LocalRepository";
	public const string oldWebPath = "https://m.old.example/androidApp1/game/LocalRepository";

	/// <summary>
	/// Base directory used by Read(string), which appends a file name to it. Because this string
	/// begins with oldWebPath, ConvertNewWebPath then swaps that prefix for NewWebPath.
	/// </summary>
	public const string WebPath="https://m.old.example/androidApp1/game/LocalRepository/AppUI/";

	/// <summary>
	/// Folder under Unity's writable per-app data path. Read(string) saves downloaded configs here
	/// and reads them back when offline or when the download fails.
	/// </summary>
	public static string LocalCachePath=Application.persistentDataPath+"/Resources/Settings/";
	public static string EnterAppPlayerPrefs="false";
	public static bool EnterApp=false;
	
	public static bool IsFirst=false;

	public string taobaoMall="https://shop.example/";

	private List<string> jsonTex=new List<string>();
	private static ConfigFile _instance;
	public static List<JsonData> jsonList=new List<JsonData>();
	private ConfigFile()
	{
	}
	
	/// <summary>
	/// Creates the single instance on first access; the private constructor leaves this getter as
	/// the only way to obtain one.
	/// </summary>
	public static ConfigFile Instance
	{
		get
		{
			if(_instance==null){
				_instance=new ConfigFile();
				return _instance;
			}
			return _instance;
		}
	}


	/// <summary>
	/// Replaces every occurrence of oldWebPath with NewWebPath, then lets ServerUrl redirect the
	/// host. For example, WebPath plus "InitJson.txt" comes out as NewWebPath plus
	/// "/AppUI/InitJson.txt" when GAME_SERVER is unset.
	/// </summary>
	public static string ConvertNewWebPath(string oldPath){

		string newPath=ServerUrl(oldPath.Replace(oldWebPath,NewWebPath));
		ValnoniaDebug.Log(newPath);

		return newPath;
	}

	//测试服务器：环境变量 GAME_SERVER（如 http://127.0.0.1:8080）代替每个服务器地址的协议和主机
	private static readonly string gameServer=Environment.GetEnvironmentVariable("GAME_SERVER");

	/// <summary>
	/// Returns the input unchanged when the variable is empty, the url is null, the url does not
	/// start with "http" or it has no "://". Otherwise it keeps everything from the first '/' after
	/// the host. The server value is trimmed of trailing slashes so the join has a single slash,
	/// and a url with no path after its host becomes the server value plus "/".
	/// </summary>
	public static string ServerUrl(string url){
		if(string.IsNullOrEmpty(gameServer)||url==null||!url.StartsWith("http"))
			return url;
		int host=url.IndexOf("://");
		int path=host<0?-1:url.IndexOf('/',host+3);
		return host<0?url:gameServer.TrimEnd('/')+(path<0?"/":url.Substring(path));
	}

	/// <summary>
	/// Network-first read of one named config. It returns the parsed JSON, or null when neither the
	/// download nor the cache produced any text.
	/// </summary>
	public static JsonData Read(string Jsonhead)
	{
		ValnoniaDebug.Log("-------Application.persistentDataPath-------"+Application.persistentDataPath);

		string jsonText=string.Empty;
		// Offline path: only the cache is consulted, so a file never downloaded before yields
		// null. The no-internet warning is shown either way.
		if(!UIManager.CheckInternet()){
			string LocalPath=LocalCachePath+Jsonhead;
			jsonText=ReadLocalCfg(LocalPath);
			PromptManager.Instance.NoInternetWarn();
		}else{
			StreamWriter jsonWriter = null;
			FileStream jsonFile = null;
			string Urlhead=WebPath+Jsonhead;
			Urlhead=ConvertNewWebPath(Urlhead);
			ValnoniaDebug.Log(Urlhead);
			string LocalUrlPath=LocalCachePath+Jsonhead;
			try
			{
				Directory.CreateDirectory(LocalCachePath);
				// The random "?v" suffix makes each request URL differ, so a cached copy of an
				// earlier response is not returned.
				jsonText = GetUrltoHtml( Urlhead+"?v"+Random.Range(0.00f,1.00f));
				// GetUrltoHtml reports every failure as null. Throwing here sends control to the
				// catch block, which falls back to the cached file.
				if(jsonText==null)
				{
					throw new Exception("网络访问超时");
				}
				// FileMode.Create truncates any existing cache file, so the fresh download fully
				// replaces the old copy.
				jsonFile = new FileStream(LocalUrlPath, FileMode.Create);
				jsonWriter = new StreamWriter(jsonFile);
				jsonWriter.Write(jsonText);
				jsonWriter.Flush();
				jsonWriter.Close();
				jsonWriter.Dispose();
				jsonFile.Close();
				jsonFile.Dispose();
			}
			catch (Exception e)
			{
				ValnoniaDebug.Log("下载配置文件超时，改为读取本地文件:"+e.StackTrace);
				// The writer and stream are still null if the failure happened before they were
				// opened, so each is closed only when it exists.
				if(jsonWriter!=null){
					jsonWriter.Close();
					jsonWriter.Dispose();
				}
				if(jsonFile!=null){
					jsonFile.Close();
					jsonFile.Dispose();
				}
				jsonText = ReadLocalCfg(LocalUrlPath);
				ValnoniaDebug.Log(jsonText);
			}
		}


			

		if(jsonText!=null){
			JsonData json=JsonMapper.ToObject(jsonText);
			return json;
		}
		return null;
	}

	
	
	/// <summary>
	/// Reads the JSON configuration.
	/// </summary>
	/// <returns>The json configuration.</returns>

	public static JsonData Read(string WebPath,string LocalCachePathUrl,string LocalCachPathDir)
	{
		// Cache-first variant. When a file already exists at LocalCachePathUrl, it is parsed
		// without any network access. Only a missing file triggers a download of the WebPath
		// parameter, which shadows the class constant and goes through no path rewrite or
		// ServerUrl redirect. The downloaded text is then saved to LocalCachePathUrl, inside the
		// directory LocalCachPathDir.
		string jsonText=string.Empty;
		string LocalUrlPath=LocalCachePathUrl;
		if(File.Exists(LocalUrlPath)){
			jsonText=ReadLocalCfg(LocalUrlPath);
		}else{
			StreamWriter jsonWriter = null;
			FileStream jsonFile = null;
			
			string Urlhead=WebPath;
			try
			{
				ValnoniaDebug.Log(LocalCachPathDir);
				Directory.CreateDirectory(LocalCachPathDir);
				jsonText = GetUrltoHtml( Urlhead+"?v"+Random.Range(0.00f,1.00f));
				if(jsonText==null)
				{
					throw new Exception("网络访问超时");
				}
				jsonFile = new FileStream(LocalUrlPath, FileMode.Create);
				jsonWriter = new StreamWriter(jsonFile);
				jsonWriter.Write(jsonText);
				jsonWriter.Flush();
				jsonWriter.Close();
				jsonWriter.Dispose();
				jsonFile.Close();
				jsonFile.Dispose();
			}
			catch (Exception e)
			{
				ValnoniaDebug.Log("下载配置文件超时，改为读取本地文件:"+e.StackTrace);
				if(jsonWriter!=null){
					jsonWriter.Close();
					jsonWriter.Dispose();
				}
				if(jsonFile!=null){
					jsonFile.Close();
					jsonFile.Dispose();
				}
				// This branch runs only because the file was absent at the start, so this read
				// returns null unless the FileStream above had already created the file.
				jsonText = ReadLocalCfg(LocalUrlPath);
				ValnoniaDebug.Log(jsonText);
				
			}
		
		}

		if(jsonText!=null){
			JsonData json=JsonMapper.ToObject(jsonText);
			return json;
		}
		return null;
	}
	
	/// <summary>
	/// Accepts a server certificate only when SslPolicyErrors reports no error at all.
	/// </summary>
	public static bool CheckValidationResult(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
	{
		return sslPolicyErrors == SslPolicyErrors.None;
	}
	
	public static string GetUrltoHtml(string Url)
	{  
		// ServicePointManager holds this callback process-wide, so the assignment applies to every
		// later HTTPS request in the app, not just this one.
		ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(ConfigFile.CheckValidationResult); 
		ValnoniaDebug.Log("url: "+Url);
		try
		{
			HttpWebRequest Url1= (HttpWebRequest)System.Net.WebRequest.Create( Url ) ;
			// Both limits are in milliseconds: 5 seconds to get a response and 5 seconds for each
			// read or write on the stream.
			Url1.Timeout =5000;
			Url1.ReadWriteTimeout = 5000;
			
			WebResponse Url2 = Url1.GetResponse(); 
			Stream Url3=Url2.GetResponseStream();
			using(StreamReader Steam=new StreamReader(Url3))
			{ 
				string Url4=Steam.ReadToEnd();
				if(Url4==null)
				{
					ValnoniaDebug.Log("网络访问超时");
					throw new Exception("网络访问超时");         
				}
				ValnoniaDebug.Log(" context: "+Url4); 
				return Url4;
			}
			
		}
		catch(Exception ex1)
		{    
			ValnoniaDebug.Log("GetUrltoHtml Error"+ex1.Message);  
		}           
		// Reached after any exception, including timeouts, DNS failures and the WebException that
		// GetResponse raises for error status codes, so callers see null for every kind of
		// failure.
		return null;
	}
	
	/// <summary>
	/// Returns the whole file as text, or null when the file does not exist. An existing empty file
	/// gives an empty string, not null.
	/// </summary>
	public static string ReadLocalCfg(string path)
	{
		if (!File.Exists(path)) // Step 1
		{
			ValnoniaDebug.Log("第一次打开，并且没有网络！！");
		}
		else
		{
			FileStream jsonFile = File.OpenRead(path); // Step 3
			ValnoniaDebug.Log("------------------------------------------ValnoniaLocalPath----------"+path);
			StreamReader jsonReader;
			jsonReader = new StreamReader(jsonFile);

			string jsonText=jsonReader.ReadToEnd();
			ValnoniaDebug.Log("------------------------------------------jsonText----------"+jsonText);
				
			jsonReader.Close();
			jsonReader.Dispose();
			jsonFile.Close();
			jsonFile.Dispose();
			ValnoniaDebug.Log(jsonText);

			return jsonText;

		}
		return null;
	}



}
