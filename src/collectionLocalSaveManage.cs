/*
 * Keeps per-name collection counts in a local iBoxDB table "Items" keyed by Name. Start opens the
 * database under the persistent data path once and seeds a row when the table is empty.
 * InsertValue, GetValue and GetValues need that to have run, since they use db. Each row is a
 * dictionary whose "collection" entry holds the count.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;
using System.Threading;
using iBoxDB.LocalServer;

public class collectionItem
{
	public string Name;
	public int value;
}

public class collectionLocalSave : MonoBehaviour {

	public DB server;
	public iBoxDB.LocalServer.DB.AutoBox db;
	
	public static collectionLocalSave instance;//实例
	
	void Awake()
	{
		if(instance == null){
			instance = this;
		}
	}

	void Start () {

		ValnoniaDebug.Log( Application.persistentDataPath);
		if (db == null) {
			DB.Root (Application.persistentDataPath);

			Xamarin_IL2CPP_MakeSureClassesAreLinked ();
			
			server = new DB (3);
			
			server.GetConfig ().EnsureTable<Item> ("Items", "Name(20)");
			server.MinConfig ();
			db = server.Open ();
		}
		if (db.SelectCount("from Items")==0 )
		{
			var w = new Item{Name="ka_Fruit"} ;
			w ["collection"] = 0;
			db.Insert ("Items", w);
		}
	}

	public void InsertValue(string name,int value)
	{
		ValnoniaDebug.Log ("insert" + name + " " + value );
		// If the key is missing a new row is inserted; otherwise the existing row is updated in
		// place.
		Item w = db.SelectKey<Item> ("Items", name);
		if(w == null)
		{
			ValnoniaDebug.Log( "null");
			var w1 = new Item{Name=name} ;
			w1 ["collection"] = value;
			db.Insert ("Items", w1);
			
		}else{
			w ["collection"] = value;
			db.Update ("Items", w);
			
		}
			
		var jsonstr = DB.ToString (w);
			
		ValnoniaDebug.Log (jsonstr);
	}
	
	public collectionItem GetValue(string name)
	{
		ValnoniaDebug.Log ("Get" );
		collectionItem c = new collectionItem ();
		
		Item w = db.SelectKey<Item> ("Items", name);
		if(w!=null)
		{
			c.Name = w.Name;
			object o;
			w.TryGetValue("collection",out o);
			c.value = (int)o;
		}else
		{
			// An unknown name returns the requested name with value 0, not null.
			c.Name = name;
			c.value = 0;
		}
			
		var jsonstr = DB.ToString (w);
		ValnoniaDebug.Log (jsonstr);
		return c;
	}
	
	public List<collectionItem> GetValues()
	{
		List<collectionItem> c = new List<collectionItem> ();
		var items = db.Select<Item> ("from Items");
		foreach (Item item in items) {
			
			object value;
			item.TryGetValue("collection",out value);
			// Only rows with a count above zero are returned, so names set back to 0 drop out of
			// the list.
			if((int)value >0)
			{
				ValnoniaDebug.Log(item.Name);
				ValnoniaDebug.Log(value);
				collectionItem ci = new collectionItem();
				ci.value =(int) value;
				ci.Name = item.Name;
				c.Add(ci);
			}
		}
			
		return c;
	}

	string Format(string s) {
		// Finds the second comma, splits after it and formats the rest the same way, putting a
		// break after every second comma: "a,b,c,d,e" becomes "a,b,\r\nc,d,\r\ne".
		int i = s.IndexOf(',', s.IndexOf(',') + 1);
		if (i > 0) {
			s = s.Substring(0, i + 1) + "\r\n" + Format(s.Substring(i + 1));
		}
		return s;
	}

	private static void Xamarin_IL2CPP_MakeSureClassesAreLinked()
	{
		// Ticks is never zero at run time, so these calls appear in code but do not run.
		if (DateTime.Now.Ticks == 0) {
			new FileStream(string.Empty, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
			new FileStream(string.Empty, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite, 1, false);
			File.Delete(FileAccess.ReadWrite.ToString());
			File.Exists(FileShare.ReadWrite.ToString());
			string.Intern(FileOptions.None.ToString());
			Thread.Sleep(FileMode.OpenOrCreate.GetHashCode());
		}
	}
	
	public class Item : Dictionary<string, object> {
		public string Name {
			get { return (string)this["Name"]; }
			set { 
				// Names over 20 characters throw, matching the 20-length key declared in
				// EnsureTable.
				if (value.Length > 20) {
					throw new ArgumentOutOfRangeException(); 
				}
				this["Name"] = value;
			}
		}
	}
	
}
