/*
 * Contains a component whose Start and Update are empty, plus a private static helper that fetches
 * a URL with GET and logs and returns the body. It uses 5-second limits, and any exception is
 * logged and turned into a null result. Unlike ConfigFile's copy, it installs no certificate
 * validation callback.
 */
using UnityEngine;
using System;
using System.IO;

public class TestSyrovel : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	
	
	// Get请求 获取响应内容 
	private static String GetUrltoHtml(string Url )
	{                                  
		// Any failure, including timeouts and error status codes raised as WebException, falls
		// through to the catch block and produces null.
		try
		{
			System.Net.HttpWebRequest Url1= (System.Net.HttpWebRequest)System.Net.WebRequest.Create( Url ) ;
			Url1.Timeout =5000;
			Url1.ReadWriteTimeout = 5000;
			System.Net.WebResponse Url2 = Url1.GetResponse(); 
			Stream Url3=Url2.GetResponseStream();
			using(StreamReader Steam=new StreamReader(Url3))
			{ 
				string Url4=Steam.ReadToEnd();
				
				if(Url4==null)
				{
					throw new Exception("网络访问超时");         
				}
				ValnoniaDebug.Log("HttpWebRequest测试: "+Url4);                       
				return Url4;
			}
			
		}
		catch(Exception ex1)
		{      
			ValnoniaDebug.Log("GetUrltoHtml Error"+ex1.Message);
		}           
		return null;
	}
}
