/*
 * Drives a leaderboard panel with five tab buttons. Awake caches child widgets by path and wires
 * the click handlers. ShowRankPanel opens the panel and queries the top 100 by grade, and
 * switching tabs queries another column. The query callbacks either show a network tip or start a
 * coroutine that resizes the item grid to the result count, fills each UIRankItem, and writes the
 * viewer's own value and rank.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
public class UIRank : MonoBehaviour
{

    #region new

    GameObject btnClose;
    GameObject btnRule;
    GameObject btnGetReward;
    UILabel myRanking;
    UIScrollView scrollView;
    Transform itemsGrid;
    public GameObject itemTemplate;

    GameObject RulePanel;
    GameObject btnRuleClose;
    UILabel imgRuleTitle;
    UILabel lblRuleMsg;
    UIScrollView rewardScroll;
    Transform ruleGrid;
    public GameObject rewardItemTemplate;

    /// <summary>
    /// Indexed 0 to 4 in the same order as the Btn1 to Btn5 children found in Awake.
    /// </summary>
    GameObject[] btnSelect = new GameObject[5];
    GameObject[] redHots = new GameObject[5];
    GameObject[] imgBtnName = new GameObject[5];

    int showItemCount = 7;
    List<UIRankItem> rankItemList = new List<UIRankItem>();
    public const int typeRankNumber = 5;
    /// <summary>
    /// The result count passed to every leaderboard query.
    /// </summary>
    public const int rankNumber = 100;
	/// <summary>
	/// Set in Awake, so Instance is null until this panel has awoken, and a second UIRank would
	/// replace it.
	/// </summary>
	private static UIRank _instance;
	public static UIRank Instance
	{
		get { return _instance; }
	}
    /// <summary>
    /// Tab index 0 to 4; OnClickSelect only issues a query when it changes.
    /// </summary>
    int currentSelectIndex;

    float itemHeight;
    int curRewardStatus;
    int myLastRank;
    bool isRewardIcon;
    Vector3 rewardIconPos;
    UILabel NetTip;
    UILabel userRank;
    UILabel userRankNumber;

    public QuerryType[] querryArrays = new QuerryType[2];
    void Awake()
    {
        _instance = this;
        btnClose = GameUtility.FindDeepChild(gameObject, "RankPanel/BtnClose").gameObject;
        // Paths are built from the loop index; for example, i = 2 gives "RankPanel/BtnGrup/Btn3",
        // plus "/Hot" and "/btnName".
        for (int i = 0; i < 5; i++)
        {
            string name = "RankPanel/BtnGrup/Btn" + (i + 1);
            btnSelect[i] = GameUtility.FindDeepChild(gameObject, name).gameObject;
            redHots[i] = GameUtility.FindDeepChild(gameObject, name + "/Hot").gameObject;
            imgBtnName[i] = GameUtility.FindDeepChild(gameObject, name + "/btnName").gameObject;
        }
        btnRule = GameUtility.FindDeepChild(gameObject, "RankPanel/Content/BtnRule").gameObject;
        myRanking = GameUtility.FindDeepChild<UILabel>(gameObject, "RankPanel/Content/lblMyRank");
        scrollView = GameUtility.FindDeepChild<UIScrollView>(gameObject, "RankPanel/Content/ItemScrollView");
        itemsGrid = GameUtility.FindDeepChild<Transform>(gameObject, "RankPanel/Content/ItemScrollView/UIGrid");

        UIEventListener.Get(btnClose).onClick = OnClickClose;
        for (int i = 0; i < 5; i++)
        {
            // All tabs share OnClickSelect, which tells them apart by comparing the clicked object
            // with btnSelect.
            UIEventListener.Get(btnSelect[i]).onClick = OnClickSelect;
        }

        imgRuleTitle = GameUtility.FindDeepChild<UILabel>(gameObject, "RulePanel/TitleBG/TitleName");
        lblRuleMsg = GameUtility.FindDeepChild<UILabel>(gameObject, "RulePanel/lblMsg");
        rewardScroll = GameUtility.FindDeepChild<UIScrollView>(gameObject, "RulePanel/RewardContent/RewardScrollView");
        ruleGrid = GameUtility.FindDeepChild(gameObject, "RulePanel/RewardContent/RewardScrollView/Grid");

        NetTip = GameUtility.FindDeepChild<UILabel>(gameObject, "RankPanel/NetTipPanel/NetTip");
        userRank = GameUtility.FindDeepChild<UILabel>(gameObject, "RankPanel/Content/userRank");
        userRankNumber= GameUtility.FindDeepChild<UILabel>(gameObject, "RankPanel/Content/userRankNumber");
        itemHeight = itemsGrid.GetComponent<UIGrid>().cellHeight;
    }


    void Start()
    {
        // Hides the panel right after setup, so it stays closed until ShowRankPanel activates it;
        // Awake has already run, so Instance is available.
        NetTip.gameObject.SetActive(false);
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Resets the tab and reward state; btnGetReward is rotated only when assigned, since Awake
    /// never looks it up.
    /// </summary>
    public void ShowWindow()
    {
        currentSelectIndex = 0;
        curRewardStatus = 0;
        if (btnGetReward != null)
            btnGetReward.transform.localEulerAngles = Vector3.zero;

        isRewardIcon = false;
}

    public void OnClickClose(GameObject go)
    {
        // Closing resets the tab to 0, so the next open highlights the first tab, matching the
        // grade query that ShowRankPanel issues.
        this.gameObject.SetActive(false);
        currentSelectIndex = 0;
        ChangeSelectBtn();
	}
    public void OnClickSelect(GameObject go)
    {
        for (int i = 0; i < 5; i++)
        {
            if (btnSelect[i] == go)
            {
                // Clicking the tab that is already selected does nothing, so the same query is not
                // repeated.
                if (currentSelectIndex != i)
                {
                    currentSelectIndex = i;
                    curRewardStatus = 0;
                    myLastRank = 0;
                    ChangeSelectBtn();
                    
                    // The query is chosen by object name, not by i: Btn1 is grade (type 0), Btn2
                    // coin (1), Btn3 win (2), Btn4 winpercent (3) and Btn5 fight (4). The type
                    // number drives the column choice in _FillRankItem.
                    if (go.name == "Btn2")
                    {
                        QuerryType querryType = new QuerryType(1, "coin");
                        BmobMgr.Instance.FindQueryWithCount(querryType, rankNumber, OnQuerySuccess, OnQueryFailed);
                    }
                    else if (go.name == "Btn1")
                    {
                        QuerryType querryType = new QuerryType(0, "grade");
                        BmobMgr.Instance.FindQueryWithCount(querryType, rankNumber, OnQuerySuccess, OnQueryFailed);
                    }
                    else if (go.name == "Btn3")
                    {
                        QuerryType querryType = new QuerryType(2, "win");
                        BmobMgr.Instance.FindQueryWithCount(querryType, rankNumber, OnQuerySuccess, OnQueryFailed);
                    }
                    else if (go.name == "Btn4")
                    {
                        QuerryType querryType = new QuerryType(3, "winpercent");
                        BmobMgr.Instance.FindQueryWithCount(querryType, rankNumber, OnQuerySuccess, OnQueryFailed);
                    }
                    else if (go.name == "Btn5")
                    {
                        QuerryType querryType = new QuerryType(4, "fight");
                        BmobMgr.Instance.FindQueryWithCount(querryType, rankNumber, OnQuerySuccess, OnQueryFailed);
                    }
                }
                // Stops once the clicked button is matched; a click from an object outside
                // btnSelect changes nothing.
                break;
            }
        }
    }


    public void OnQuerySuccess(QuerryType querry, List<BmobUserData> queryDatas)
    {
        // Hides any earlier failure tip before redrawing the list.
        NetTip.gameObject.SetActive(false);
        UpdateView(querry, queryDatas, 3);
    }

    public void OnQueryFailed(string message)
    {
        // On failure the existing rows stay as they were and only the tip is shown.
        NetTip.gameObject.SetActive(true);
        NetTip.text = "查询失败，请检查网络连接!";
    }

    public void UpdateView(QuerryType _querryType, List<BmobUserData> membs, int myRank)
    {
        // StartCoroutine needs an active object, so results that arrive after the panel closes are
        // dropped.
        if (!gameObject.activeInHierarchy)
            return;
        StartCoroutine(_FillRankItem(membs, _querryType));
    }

	private IEnumerator _FillRankItem(List<BmobUserData> membs, QuerryType _querryType)
	{
        int myRankNumber = 0;
        Debug.Log(" number " + membs.Count);
        int cnt = 0;
        // Resizes the grid to membs.Count. For example, 5 children and 3 results destroys children
        // 4 and 3, leaving indices 0 to 2; 2 children and 5 results clones three more from
        // itemTemplate.
        if (membs.Count < itemsGrid.childCount)
        {
            cnt = itemsGrid.childCount - 1;
            while (cnt > (membs.Count - 1))
            {
                Destroy(itemsGrid.GetChild(cnt).gameObject);
                cnt--;
            }
            // Destroy takes effect at the end of the frame, so waiting lets childCount drop before
            // the fill loop reads it.
            yield return new WaitForEndOfFrame(); //还要此帧结束才能看到renderer
        }
        else
        {
            cnt = itemsGrid.childCount;
            while (cnt < membs.Count)
            {
                NGUITools.AddChild(itemsGrid.gameObject, itemTemplate);
                cnt++;
            }
        }
        
        // Lays out the new rows and resets the scroll view to its start before filling; both calls
        // run again at the end.
        itemsGrid.GetComponent<UIGrid>().Reposition();
        scrollView.ResetPosition();
        rankItemList.Clear();
        // Loops over childCount, which now equals membs.Count, so every membs index is valid.
        for (int i = 0; i < itemsGrid.childCount; i++)
        {
			int myrank = 0;
            GameObject itemgo = itemsGrid.GetChild(i).gameObject;
			itemgo.SetActive (true);
			UIRankItem item = itemgo.GetComponent<UIRankItem>();
            int scorevalue = 0;

            // Each branch reads the column for the query type, treats null as 0 and parses its
            // string form as an int. The header caption and the viewer's own value are rewritten
            // on every row with the same result.
            if (_querryType.type == 0)
            {
                scorevalue = membs[i].grade == null ? 0 : int.Parse(membs[i].grade.ToString());
                userRank.text = "等级：";
                userRankNumber.text = BmobMgr.Instance.userData.grade == null ? "0" : BmobMgr.Instance.userData.grade.ToString();
            }
            else if(_querryType.type ==1)
            {
                scorevalue = membs[i].coin == null ? 0 : int.Parse(membs[i].coin.ToString());
                userRank.text = "金币：";
                userRankNumber.text = BmobMgr.Instance.userData.coin == null ? "0" : BmobMgr.Instance.userData.coin.ToString();
            }
            else if (_querryType.type == 2)
            {
                if (membs[i].win == null)
                    scorevalue = 0;
                else
                    scorevalue = int.Parse(membs[i].win.ToString());

                userRank.text = "获胜次数：";
                userRankNumber.text = BmobMgr.Instance.userData.win == null ? "0" : BmobMgr.Instance.userData.win.ToString();
            }
            else if (_querryType.type == 3)
            {
                if (membs[i].winpercent == null)
                    scorevalue = 0;
                else
                    scorevalue = int.Parse(membs[i].winpercent.ToString());

                userRank.text = "胜率：";
                userRankNumber.text = BmobMgr.Instance.userData.winpercent == null ? "0" : BmobMgr.Instance.userData.winpercent.ToString();
            }
            else if (_querryType.type == 4)
            {
                if (membs[i].fight == null)
                    scorevalue = 0;
                else
                    scorevalue = int.Parse(membs[i].fight.ToString());

                userRank.text = "对战次数：";
                userRankNumber.text = BmobMgr.Instance.userData.fight == null ? "0" : BmobMgr.Instance.userData.fight.ToString();
            }

            string memberName = membs[i].name;
            // The viewer is matched by username. Their 1-based position goes into myRankNumber for
            // the header and into myrank, so only their row gets a non-zero rank argument.
            if (BmobMgr.Instance.userData.username == membs[i].username)
            {
                myRankNumber = i + 1;
                myrank = i+1;
            }
			// myrank is 0 for other players; UIRankItem shows the row highlight only for a
			// non-zero value.
			item.InitItem(i+1,memberName,scorevalue,_querryType, myrank,"valnonia" );
            rankItemList.Add(item);
        }

        // No match among the returned rows means the viewer is outside the top rankNumber, which
        // is shown as 100+.
        if (myRankNumber != 0)
        {
            myRanking.text = "我的排名：" + "第" + myRankNumber.ToString() + "名";
        }
        else
        {
            myRanking.text = "我的排名：" + "100+";
        }
        itemsGrid.GetComponent<UIGrid>().Reposition();
        scrollView.ResetPosition();

		yield return 0;
	}

    void ChangeSelectBtn()
    {
        // Shows only the selected tab's btnName child and hides the others.
        for (int i = 0; i < 5; i++)
        {
            if (currentSelectIndex == i)
            {
                imgBtnName[i].SetActive(true);
            }
            else
            {
                imgBtnName[i].SetActive(false);
            }
        }
    }

    public void ShowRankPanel()
    {
        this.gameObject.SetActive(true);
        // Opening always starts with the grade board, which is tab index 0.
        QuerryType querryType = new QuerryType(0, "grade");
        BmobMgr.Instance.FindQueryWithCount(querryType, rankNumber, OnQuerySuccess, OnQueryFailed);
    }

	#endregion



}

[System.Serializable]
public class RankRewardStatus
{
    public int type;
    public int myRank;
    /// <summary>
    /// -1无,0无奖励,1有奖励
    /// </summary>
    public int rewardStatus;
}

[System.Serializable]
public struct QuerryType
{
    /// <summary>
    /// type is the 0 to 4 tab code read by _FillRankItem and UIRankItem; column is the field name
    /// carried to BmobMgr.FindQueryWithCount with the query.
    /// </summary>
    public int type;
    public string column;
    public QuerryType(int typeName, string culumnName)
    {
        type = typeName;
        column = culumnName;
    }
}
