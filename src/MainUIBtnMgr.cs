/*
 * Wires three main-menu buttons so that a first tap only selects a button and a second tap on the
 * already selected button runs its action. The segment and return buttons act on the first tap.
 * ToggleState holds the last selected button and is shared by the three click handlers; each
 * handler checks it before overwriting it, so the comparison must come first. The single-play
 * action shows levelObj by alpha and hides mainBtnObj, and the return button reverses exactly
 * those two steps.
 */
using UnityEngine;

/// <summary>
/// 主界面按钮逻辑
/// 主要是分为双击与单击的连通性设置
/// </summary>
public class MainUIBtnMgr : MonoBehaviour
{
    public GameObject ShowSegmentBtn;
    public GameObject RemoteBtn;
    public GameObject SingleBtn;
    public GameObject ShowRankBtn;
    //返回按钮
    public GameObject levelreturnBtn;
    public GameObject levelObj;
    public GameObject mainBtnObj;
    /// <summary>
    /// Starts at 2, so the very first tap on SingleBtn already counts as a second tap and opens the
    /// level view at once.
    /// </summary>
    private int ToggleState = 2;// 1 : RemoteBtn 2 : SingleBtn 3 : ShowRankBtn
    void Awake()
    {
        UIEventListener.Get(RemoteBtn).onClick = OnRemoteBtnClick;
        UIEventListener.Get(SingleBtn).onClick = OnSingleBtnClick;
        UIEventListener.Get(ShowRankBtn).onClick = OnShowRankBtnClick;
        UIEventListener.Get(RemoteBtn).onDoubleClick = OnRemoteBtnDoubleClick;
        UIEventListener.Get(SingleBtn).onDoubleClick = OnSingleBtnDoubleClick;
        UIEventListener.Get(ShowRankBtn).onDoubleClick = OnShowRankBtnDoubleClick;
      
        UIEventListener.Get(levelreturnBtn).onClick = levelretunbtn;
		UIEventListener.Get(ShowSegmentBtn).onClick = segmentbtn;
    }

  
    void OnRemoteBtnClick(GameObject go)
    { 
        if (ToggleState == 1) { OnRemoteBtnDoubleClick(go); }
        ToggleState = 1;
    }

    void OnSingleBtnClick(GameObject go)
    {
        if (ToggleState == 2) { OnSingleBtnDoubleClick(go); }
        ToggleState = 2;
    }

    void OnShowRankBtnClick(GameObject go)
    {
        if (ToggleState == 3) { OnShowRankBtnDoubleClick(go); }
        ToggleState = 3;
    }

    void OnRemoteBtnDoubleClick(GameObject go)
    {
        RemoteBtn.GetComponent<RemoteBtn>().RemotePlay();
    }

    void OnSingleBtnDoubleClick(GameObject go)
    {
       levelObj.GetComponent<UIWidget>().alpha =1;
	   mainBtnObj.SetActive(false);
        if(!MainFacade.Instance.IsGuide)
            GuideMgr.Instance.ShowStep(GuideStep.firstClick, null);
    }

    void OnShowRankBtnDoubleClick(GameObject go)
    {
        UIRank.Instance.ShowRankPanel();
    }
 
	void segmentbtn(GameObject go)
	{
		MainFacade.Instance.LoadScene("5-rank");
	}
	void levelretunbtn(GameObject go)
	{
		levelObj.GetComponent<UIWidget>().alpha =0;
		mainBtnObj.SetActive(true);
	}
}
