/*
 * Builds the rank screen once in Start. It reads the RankT table and keeps one row per RankName,
 * the one with the highest RankValue. It sorts those rows by RankValue and spawns a SegmentITem
 * card under uiGrid for each. The player's tier, matched by name from userSystem, gets the
 * player's own grade and stars. Every tier whose RankValue is below the player's rank value counts
 * as passed. After the grid is laid out, the loading screen closes, and half a second later
 * UIPoint scrolls to the player's tier.
 */
using UnityEngine;
using System.Collections.Generic;

public class SegmentShowMgr : MonoBehaviour {
	[SerializeField]
	GameObject back ;

	[SerializeField]
	GameObject rankITem ;
	IGetTableITemFromAttr rankt ;

	List<IData> ranklist = new List<IData>();
	int _currentindex;
	// Use this for initialization
	void Start () {
		UIEventListener.Get (back).onClick = (Go) => {
			SceneManager.LoadLastScene(); 
		};
		rankt = FindSisterManager.Instance.tableSystem.GetTable ("RankT");
		//获取rank表
		int rankcount=rankt.GetTableKeyCount("RankName");

		foreach (string rkey in rankt.GetTableKeys("RankName")) {
			List<object> check = new List<object> (rankt.GETTableDatas ("RankName", rkey));
			// Sorts in ascending order, so the last element taken next is the largest; with values
			// 100, 300 and 200 it keeps the 300 row.
			check.Sort (delegate(object x, object y) {
				return  ((RankData)x).RankValue.CompareTo (((RankData)y).RankValue);
			});
			IData rankv =  (IData)check [check.Count - 1];
			ranklist.Add (rankv);
		}

		ranklist.Sort (delegate(IData x, IData y) {
			return  ((RankData) x).RankValue.CompareTo (((RankData) y).RankValue);
		});
		//获取玩家的信息
		Transform trans = transform.Find ("uiGrid");
		int currentvalue=	FindSisterManager.Instance.userSystem.GetRankValue();
		_currentindex = 0;
		for (int i = 0; i < ranklist.Count; i++) {
		
			IData rankv = ranklist [i];
			int rankvalue=(int)rankv.GetValue ("RankValue");
			int rankgrade=(int)rankv.GetValue ("RankGrade");
			int rankallstar=(int)rankv.GetValue ("RankAllStarNum");
			string rankname =(string)rankv.GetValue ("RankName");
			int sowstar=rankallstar;
			int singlegrade=0;
			if (rankname == FindSisterManager.Instance.userSystem.GetRankName()) {
				this._currentindex = i;
				rankgrade=FindSisterManager.Instance.userSystem.GetRankGrade();
				sowstar=FindSisterManager.Instance.userSystem.GetRankStarNum();
			} 
			GameObject somerank = Instantiate (rankITem.gameObject, transform.position, transform.rotation)as GameObject;
			somerank.transform.SetParent (trans);
			somerank.transform.localScale = Vector3.one;
			singlegrade=rankgrade;
			somerank.GetComponent<SegmentITem> ().ShowSegment (singlegrade,sowstar, rankallstar, rankname, rankname == FindSisterManager.Instance.userSystem.GetRankName(), rankvalue < currentvalue);
		}

		trans.GetComponent<UIGrid> ().Reposition ();
		Invoke ("ClickPoint", 0.5f);
		LoadingManager.Instance.CloseLoadSence ();
        print(FindSisterManager.Instance.userSystem.GetRankName());
	}

	void ClickPoint(){
		GetComponent<UIPoint> ().ClickPoint (_currentindex);
	}


}
