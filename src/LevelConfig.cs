/*
 * Loads level settings from an XML file into a table keyed by the id attribute and then by child
 * tag. It can compare single entries and write the whole table back. Initional sets the file path,
 * so it must run before SaveInfoToLocal.
 */
using UnityEngine;

using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.IO;

//关卡总表
public class LevelConfig{
	Dictionary<int, Dictionary<string, object>> map;
	LoadDirB loaddir;
	string path;
	
	public LevelConfig () 
	{
		map = new Dictionary<int, Dictionary<string, object>> ();
	}
	
	public void AddMap (int num, string type, string value) 
	{
		if (!map.ContainsKey (num)) 
		{
			map.Add (num, new Dictionary<string, object> ());
		}
		
		map[num][type] = value;
	}
	
	public void Initional (object data) 
	{
			string _name = (string)data;
			// "Data/level.xml" splits into "Data" and "level.xml". A path with no slash gives -1,
			// and Substring then throws.
			int index = _name.LastIndexOf ("/");
			string _url = _name.Substring (0, index);
			string _name2 = _name.Substring (index + 1, _name.Length - index - 1);

			path = _name;
			loaddir = new LoadDir (_url);

			loaddir.loadRes<LoadFile> (_name2);
			if (loaddir.IsFileExist (_name2)) 
			{
				// The table is cleared only when the file exists, so a missing file keeps the
				// earlier entries.
				map.Clear ();
				string temp = (string)loaddir.loadsingleObj<LoadObjTxt> (_name2,_name2);
				System.IO.StringReader sr = new System.IO.StringReader (temp);
				Debug.Log(temp);
				// The XML is parsed from the full path; the text loaded into temp is only logged.
				XDocument xdoc = XDocument.Load (_name);
				XElement xRoot = xdoc.Root;
				foreach (XElement node in xRoot.Elements()) {
					// Throws if a node has no numeric id. Child tags repeated under one id
					// overwrite one another, so the last one wins.
					int number = int.Parse (node.Attribute ("id").Value);
					
					foreach (XElement subnode in node.Elements()) {
						AddMap (number, subnode.Name.LocalName, subnode.Value);
					}
				}
			}
	}

	public void SaveInfoToLocal () 
	{
		XDocument newxdoc = new XDocument ();
		XElement newxRoot = new XElement ("LEVEL");
		
		foreach (KeyValuePair<int, Dictionary<string, object>> kvp in map) {
			XElement newitemNode = new XElement ("Number");
			newitemNode.SetAttributeValue ("id", kvp.Key.ToString ());

			foreach (KeyValuePair<string, object> kvp1 in kvp.Value) {
				newitemNode.SetElementValue (kvp1.Key, kvp1.Value.ToString ());
			}
			
			newxRoot.Add (newitemNode);
		}
		newxdoc.Add (newxRoot);
		newxdoc.Save (path);
	}

	public bool IsEquals (int num, string type, string value) 
	{
		// Values are stored as strings, so Equals compares the text exactly.
		if (map.ContainsKey (num) && map[num].ContainsKey (type) && map[num][type].Equals (value)) {
			return true;
		}
		
		return false;
	}
}
