/*
 * Reads and writes the player profile as an XML file at the path given to Initional, filling the
 * fields inherited from FUserData. Initional stores the path and loader, then either parses the
 * existing file or, when none exists, writes the current in-memory values through SaveInfoToLocal.
 * Props are kept by name in PropsState and by index in Propsdata, and each file entry carries both
 * keys. SaveInfoToLocal rebuilds the whole document on each call instead of editing the existing
 * one.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;
public class XmlUserData : FUserData {


	public XmlUserData(){
	}
	public override void Initional (object data)
	{
		string temppath = (string)data;
		// Splits at the last '/', so ".../UserData.xml" gives the directory before it and
		// "UserData.xml" as the file name.
		int index = temppath.LastIndexOf ("/");
		LoadDir tloadir = new LoadDir (temppath.Substring (0, index));
		string filename = temppath.Substring (index+1, (temppath.Length - index - 1));
		path = temppath;
		loaddir = tloadir;
		loaddir.loadRes<LoadFile> (filename);
		bool isin = loaddir.IsFileExist (filename);
		if (isin) {
			string readdata = (string)loaddir.loadsingleObj<LoadObjTxt> (filename,filename);
			Debug.Log (readdata);
			XmlDocument xml = new XmlDocument ();
			// With no resolver, external DTDs and entities referenced by the file are not fetched
			// while parsing.
			xml.XmlResolver = null;
			xml.LoadXml (readdata);
			XmlElement bookStore = xml.DocumentElement;
			bool flag = false;

			// Each lookup passes the current in-memory value as fallback text and shares flag; if
			// flag ends up true, the document is written back to path after all fields are read.
			Grades = int.Parse(XmlTool.GetXmlNode(ref flag, xml, bookStore, "Grades", Grades.ToString()).InnerText);
			QIndex = int.Parse(XmlTool.GetXmlNode(ref flag, xml, bookStore, "QIndex", QIndex.ToString()).InnerText);
			RankIndex = int.Parse(XmlTool.GetXmlNode (ref flag, xml, bookStore, "RankIndex", RankIndex.ToString ()).InnerText);
			RankStarNum = int.Parse(XmlTool.GetXmlNode(ref flag, xml, bookStore, "RankStarNum", RankStarNum.ToString()).InnerText);
			RemoteRaceNum = int.Parse(XmlTool.GetXmlNode(ref flag, xml, bookStore, "RemoteRaceNum", RemoteRaceNum.ToString()).InnerText);
			RemoteRaceWinNum = int.Parse(XmlTool.GetXmlNode(ref flag, xml, bookStore, "RemoteRaceWinNum", RemoteRaceWinNum.ToString()).InnerText);
			// Version and LevelAIndex are floored at 1 however low the stored value is.
			Version = Mathf.Max(1, int.Parse(XmlTool.GetXmlNode(ref flag, xml, bookStore, "Version", Version.ToString()).InnerText));
			LevelAIndex = Mathf.Max(1, int.Parse(XmlTool.GetXmlNode(ref flag, xml, bookStore, "LevelAIndex", LevelAIndex.ToString()).InnerText));
			EmpiricalValue =double.Parse( XmlTool.GetXmlNode(ref flag, xml, bookStore, "EmpiricalValue", EmpiricalValue.ToString()).InnerText);
			Coins = int.Parse(XmlTool.GetXmlNode(ref flag, xml, bookStore, "Coins", Coins.ToString()).InnerText);

			IsGuide = bool.Parse(XmlTool.GetXmlNode(ref flag, xml, bookStore, "IsGuide",IsGuide.ToString()).InnerText);

			XmlElement propsState = XmlTool.GetXmlNode(ref flag, xml, bookStore, "PropsState", string.Empty);
			// Index keys and name keys are paired by position, so the i-th index and i-th name
			// describe one prop.
			List<int> proplist = new List<int>(Propsdata.Keys);
			List<string> propSList = new List<string>(PropsState.Keys); 
			for (int i = 0; i < Mathf.Max(propSList.Count,proplist.Count); i++) {
				XmlElement onePropState = XmlTool.GetXmlNode(ref flag, xml, propsState, "Prop"+proplist[i].ToString(), string.Empty);
				int num = int.Parse(XmlTool.GetXmlNode(ref flag, xml, onePropState, "number", 0.ToString()).InnerText);
				int index2 = int.Parse(XmlTool.GetXmlNode(ref flag, xml, onePropState, "INDEX", proplist[i].ToString()).InnerText);
				string name = XmlTool.GetXmlNode(ref flag, xml, onePropState, "NAME", propSList[i]).InnerText;
				// The same count is written under both the name and the index, keeping the two
				// dictionaries in step.
				PropsState [name] = num;
				Propsdata [index2] = num;
			}
			if(flag){
				xml.Save(path);
			}
			return;
		}
		// With no file on disk, the current values (including seeded zero prop counts) are written
		// as a new file.
		SaveInfoToLocal ();
	}


	public override void SaveInfoToLocal ()
	{
		XmlDocument xml = new XmlDocument ();
		XmlElement bookStore = XmlTool.NewXmlNode (xml, xml, "root", string.Empty);

		XmlTool.NewXmlNode (xml, bookStore, "Version",Version.ToString());
		XmlTool.NewXmlNode (xml, bookStore, "Name", _Name);
		XmlTool.NewXmlNode (xml, bookStore, "UserID", UserID.ToString());
		XmlTool.NewXmlNode (xml, bookStore, "Grades", Grades.ToString());
		XmlTool.NewXmlNode (xml, bookStore, "LevelAIndex", LevelAIndex.ToString());
		XmlTool.NewXmlNode (xml, bookStore, "EmpiricalValue", EmpiricalValue.ToString());
		XmlTool.NewXmlNode (xml, bookStore, "Coins",Coins.ToString());
		XmlTool.NewXmlNode (xml, bookStore, "QIndex", QIndex.ToString ());

		XmlTool.NewXmlNode (xml, bookStore, "RemoteRaceNum", RemoteRaceNum.ToString ());
		XmlTool.NewXmlNode (xml, bookStore, "RemoteRaceWinNum", RemoteRaceWinNum.ToString ());
		XmlTool.NewXmlNode (xml, bookStore, "IsGuide", IsGuide.ToString ());

		XmlTool.NewXmlNode (xml, bookStore, "RankIndex", RankIndex.ToString ());
		XmlTool.NewXmlNode (xml, bookStore, "RankStarNum", RankStarNum.ToString());
		XmlElement propsState = XmlTool.NewXmlNode (xml, bookStore, "PropsState",string.Empty);
		List<int> proplist = new List<int>(Propsdata.Keys);
		List<string> propSList = new List<string>(PropsState.Keys); 
		// Each prop becomes a "Prop<index>" element holding number, NAME and INDEX; the count is
		// read from PropsState by the name at the same position as the index.
		for (int i = 0; i < proplist.Count; i++) {
			XmlElement onePropState = XmlTool.NewXmlNode (xml, propsState, "Prop"+proplist[i], string.Empty);
			XmlTool.NewXmlNode (xml, onePropState,"number", PropsState [propSList[i]].ToString ());
			XmlTool.NewXmlNode (xml, onePropState, "NAME", propSList [i]);
			XmlTool.NewXmlNode (xml, onePropState, "INDEX", proplist[i].ToString());
		}

		xml.Save (path);
	}
}
